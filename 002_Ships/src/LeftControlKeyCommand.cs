/*
 * Toggles game speed: 1.5 becomes 0.33, any other nonzero speed (including 3) becomes 1.5, and a
 * paused game is left alone.
 */
using UnityEngine;

public class LeftControlKeyCommand
{
    public void Execute()
    {
        
        SlowMo();
    }
    public void SlowMo()
    {
        Debug.Log("SlowMo");
        float ts = Time.timeScale;
        if (ts != 0)
        {
            if (ts == 1.5f)
            {
                Time.timeScale = 0.33f;
                return;
            }
            else
                Time.timeScale = 1.5f;

        }
    }
}
