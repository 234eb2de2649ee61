/*
 * Toggles game speed: 1.5 becomes 3, any other nonzero speed becomes 1.5, and a paused game is
 * left alone.
 */
using UnityEngine;




public class TripleSpeedCommand
{

    public void Execute()
    {
        TripleSpeed();
    }
    public void TripleSpeed()
    {
        float ts = Time.timeScale;
        if (ts != 0)
        {
            if (ts == 1.5f)
            {
                Time.timeScale = 3;
                return;
            }
            else
                Time.timeScale = 1.5f;

        }

    }
}
