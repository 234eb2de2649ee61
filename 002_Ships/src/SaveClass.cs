/*
 * Stores saved strings keyed by sid, and GetData returns the data of the first entry whose sid
 * matches, or an empty string when none does.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SaveClass
{
    public string GetData(string sid)
    {
        SaveString saveString = data.Find((SaveString ss) => ss.sid == sid);
        if (saveString == null)
        {
            return string.Empty;
        }

        return saveString.data;
    }
    public List<SaveString> data = new List<SaveString>();
}
