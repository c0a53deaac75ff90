using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Allows custom loading of dictionaries - Unity doesn't serialise dictionaries properly
/// which is a huge pain in the arse
/// </summary>
/// <typeparam name="T"></typeparam>
/// <typeparam name="W"></typeparam>
public class CustomDictionary<T, W>
{
    /// <summary>
    /// Two lists kept in step by index; only Add changes them, so matching lengths hold.
    /// </summary>
    public List<T> keys;
    public List<W> values;

    /// <summary>
    /// The null checks always pass because the fields start null; they only ensure the lists exist.
    /// </summary>
    public CustomDictionary()
    {
        if (keys == null)
        {
            keys = new List<T>();
        }

        if (values == null)
        {
            values = new List<W>();
        }
    }

    /// <summary>
    /// Repeated keys are allowed; GetValue returns the first match.
    /// </summary>
    public void Add(T key, W value)
    {
        keys.Add(key);
        values.Add(value);
    }

    /// <summary>
    /// Linear search; a missing key gives default(W), the same as a stored default, so the two
    /// can't be told apart.
    /// </summary>
    public W GetValue(T key)
    {
        for (var i = 0; i < keys.Count; i++)
        {
            if (Compare(keys[i], key))
            {
                return values[i];
            }
        }
        return default(W);
    }
    private bool Compare(T Object1, T object2)
    {
        //Just use the dictionary default comparer.
        return EqualityComparer<T>.Default.Equals(Object1, object2);
    }
}
