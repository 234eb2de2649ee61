/*
 * Deep-copies a value with a BinaryFormatter round-trip through an in-memory stream.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public static class Utility
{
    /// <summary>
    /// deep copy
    /// </summary>
    public static T Clone<T>(T source)
    {
        // The check uses the static type T, so a non-serializable T throws even when source is
        // null. Every object reachable from source must also be serializable, or Serialize throws.
        if (!typeof(T).IsSerializable)
        {
            throw new ArgumentException("The type must be serializable.", "source");
        }

        // Don't serialize a null object, simply return the default for that object
        if (object.ReferenceEquals(source, null))
        {
            return default(T);
        }

        IFormatter formatter = new BinaryFormatter();
        Stream stream = new MemoryStream();
        using (stream)
        {
            formatter.Serialize(stream, source);
            // Serialize leaves the stream position at the end, so rewinding to zero is what lets
            // Deserialize read the data back.
            stream.Seek(0, SeekOrigin.Begin);
            return (T)formatter.Deserialize(stream);
        }
    }
}
