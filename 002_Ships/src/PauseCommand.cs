/*
 * Pausing sets timeScale to 0, frees the cursor and remembers the prior speed. Unpausing restores
 * that speed and locks the cursor.
 */
using UnityEngine;


public class PauseCommand
{
    public void Execute(bool isPause)
    {
        if (isPause)
        {
            // Pausing at 3 stores 3. Pausing when already at 0, or at 1, stores 1.5 instead.
            oldSpeed = Time.timeScale == 0
        ? 1.5f : Time.timeScale;
        }
        if (oldSpeed == 1f)
        {
            oldSpeed = 1.5f;
        }
        if (isPause)
        {

            Time.timeScale = 0;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;


        }
        else
        {
            Time.timeScale = oldSpeed; Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }


    }
    float oldSpeed = 1.5f;
}
