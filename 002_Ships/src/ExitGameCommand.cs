/*
 * When executed, logs the request and then asks the application to quit.
 */
using UnityEngine;

public class ExitGameCommand
{
    public void Execute()
    {
        Debug.Log("Quit was asked");

        Application.Quit();
    }
}
