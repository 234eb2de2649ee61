/*
 * Static helpers for 2D sprites. SpriteScale computes a localScale that fits a sprite to an
 * orthographic camera's view by the chosen rule, and UpdateSpriteSortOrderRecursive sets the
 * sorting layer and order on renderers below a transform.
 */
using UnityEngine;

namespace selvoMex
{
	public static class ply2D
	{
		public enum ScaleType {
			None,
			ScaleAndCrop,
			FitToHeight,
			FitToWidth,
			FitToBoth,
			StretchWidth,
			StretchHeight,
			StretchBoth,
		};

		public static Vector3 SpriteScale(SpriteRenderer sr, Camera cam, ScaleType type, int screenWidth = 0, int screenHeight = 0)
		{
			Vector3 scale;
			if(type == ScaleType.None || sr.sprite == null)
			{
				scale = sr.transform.localScale;
			}
			else
			{
				// Starts from the sprite's world size at scale 1 and keeps the current z scale.
				scale = new Vector3(sr.sprite.bounds.size.x, sr.sprite.bounds.size.y, sr.transform.localScale.z);

				if(screenWidth == 0) screenWidth = Screen.width;
				if(screenHeight == 0) screenHeight = Screen.height;

				// An orthographic view is twice orthographicSize high, and its width follows from
				// the aspect ratio.
				float worldScreenHeight = cam.orthographicSize * 2;
				float worldScreenWidth = worldScreenHeight * cam.aspect;

				float resolution = scale.x / scale.y;

				// Dividing by the sprite size turns the view size into the scale that matches it
				// exactly; a view 10 high over a sprite 2 high gives 5.
				worldScreenHeight /= scale.y;
				worldScreenWidth /= scale.x;

				float sizeX = scale.x, sizeY = scale.y;

				switch(type)
				{
					case ScaleType.ScaleAndCrop:
					{
						// When the screen is wider than the sprite, the width is matched and the
						// height overflows, so the sprite covers the view and is cropped. With
						// aspect 2, orthoSize 5 and a 4x4 sprite, the scale is 5x5, giving a 20x20
						// sprite over a 20x10 view.
						if(cam.aspect > resolution)
						{
							sizeX = worldScreenWidth;
							sizeY = worldScreenHeight * (cam.aspect/resolution);
						}
						else
						{
							sizeX = worldScreenWidth * (resolution/cam.aspect);
							sizeY = worldScreenHeight;
						}
					}
					break;
					case ScaleType.FitToBoth:
					{
						// Uses the opposite choice to ScaleAndCrop, scaling uniformly so the whole
						// sprite fits inside the view.
						if(cam.aspect > resolution)
						{
							sizeX = worldScreenWidth * (resolution/cam.aspect);
							sizeY = worldScreenHeight;
						}
						else
						{
							sizeX = worldScreenWidth;
							sizeY = worldScreenHeight * (cam.aspect/resolution);
						}
					}
					break;
					case ScaleType.FitToHeight:
						sizeX = worldScreenWidth * (resolution/cam.aspect);
						sizeY = worldScreenHeight;
						break;
					case ScaleType.FitToWidth:
						sizeX = worldScreenWidth;
						sizeY = worldScreenHeight * (cam.aspect/resolution);
						break;
					case ScaleType.StretchWidth:
						sizeX = worldScreenWidth;
						// Stretch modes scale only along the named axes and leave the other axis
						// at 1.
						sizeY = 1;
						break;
					case ScaleType.StretchHeight:
						sizeX = 1;
						sizeY = worldScreenHeight;
						break;
					case ScaleType.StretchBoth:
						sizeX = worldScreenWidth;
						sizeY = worldScreenHeight;
						break;
				}

				// An infinite result, such as one from a zero sprite dimension, falls back to the
				// sprite's raw bounds size.
				if(float.IsInfinity(sizeX) || float.IsInfinity(sizeY))
				{
					scale = sr.sprite.bounds.size;
				}
				else
				{
					scale.x = sizeX;
					scale.y = sizeY;
				}
			}

			return scale;
		}

		public static void UpdateSpriteSortOrderRecursive(Transform parent, string name, int order)
		{
			// Each level adds one to the order, so with order 3, children get 4 and grandchildren
			// get 5.
			for(int i = 0; i < parent.childCount; i++)
			{
				Transform child = parent.GetChild(i);

				Renderer r = child.GetComponent<Renderer>();
				if(r != null)
				{
					r.sortingLayerName = name;
					r.sortingOrder = order + 1;
				}

				// if this child has children, sort them too
				if(child.childCount > 0)
				{
					UpdateSpriteSortOrderRecursive(child, name, order + 1);
				}
			}
		}
	}

}
