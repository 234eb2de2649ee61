/*
 * Static helpers that tint an object by EnemyColor. SetColor writes an RGBA color to a
 * SpriteRenderer, or to a ParticleSystem's start color when there is no sprite. The SetColorHSV
 * overloads set the hue-shift, saturation and value floats on the renderer's material, either from
 * a fixed hue per color or from explicit numbers.
 */
using UnityEngine;

public class NewSetColorCommand
{
    /// <summary>
    /// The alpha value is on a 0–255 scale and is divided by 255, so the default 255 gives full
    /// opacity and 128 gives about 0.5. When needPaint is false, nothing changes.
    /// </summary>
    public static void SetColor(EnemyColor _color, Transform t, bool needPaint = true, float alpha = 255)
    {
        SpriteRenderer spriteRendererComponent = t.GetComponent<SpriteRenderer>();
        if (needPaint)
        {
            Color color = Ships.ColorGiver.GetColor(_color);
            if (spriteRendererComponent)
            {
                spriteRendererComponent.color = new Color(color.r, color.g, color.b, alpha / 255);
            }
            else if (t.GetComponent<ParticleSystem>())
            {
                var main = t.GetComponent<ParticleSystem>().main;
                main.startColor = new Color(color.r, color.g, color.b, alpha / 255);
            }
        }
    }


    public static void SetColorHSV(EnemyColor color, Transform t, float value = 1)
    {
        // Renderer.material gives this renderer its own material instance, so other objects that
        // share the original material keep their values.
        Renderer shipRectangle = t.GetComponent<Renderer>();
        if (shipRectangle == null)
        {
            return;
        }
        // Each listed color gets a fixed hue shift with saturation 1. Colors not listed here leave
        // the material unchanged.
        switch (color)
        {
            case EnemyColor.red:
                shipRectangle.material.SetFloat("_HueShift", 210);
                shipRectangle.material.SetFloat("_Sat", 1f);
                shipRectangle.material.SetFloat("_Val", value);
                break;
            case EnemyColor.blue:
                shipRectangle.material.SetFloat("_HueShift", 0);
                shipRectangle.material.SetFloat("_Sat", 1f);
                shipRectangle.material.SetFloat("_Val", value);
                break;

            case EnemyColor.green:
                shipRectangle.material.SetFloat("_HueShift", 100);
                shipRectangle.material.SetFloat("_Sat", 1f);
                shipRectangle.material.SetFloat("_Val", value);
                break;

            case EnemyColor.yellow:
                shipRectangle.material.SetFloat("_HueShift", 170);
                shipRectangle.material.SetFloat("_Sat", 1f);
                shipRectangle.material.SetFloat("_Val", value);
                break;

            case EnemyColor.purple:
                shipRectangle.material.SetFloat("_HueShift", 270);
                shipRectangle.material.SetFloat("_Sat", 1f);
                shipRectangle.material.SetFloat("_Val", value);
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// The parameters are ints, so saturation and value can only be whole numbers. Both default to
    /// 1.
    /// </summary>
    public static void SetColorHSV(Transform t, int hue, int sat = 1, int val = 1)
    {
        Renderer shipRectangle = t.GetComponent<Renderer>();
        if (shipRectangle == null)
        {
            return;
        }

        shipRectangle.material.SetFloat("_HueShift", hue);
        shipRectangle.material.SetFloat("_Sat", sat);
        shipRectangle.material.SetFloat("_Val", val);
    }
}
