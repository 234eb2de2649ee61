/*
 * Serializable pair of a data string and an sid string.
 */
using System;

[Serializable]
public class SaveString
{
    public string data;
    public string sid;
}
