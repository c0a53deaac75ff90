/*
 * Holds the Type supplied at construction. It also offers a generic helper that converts a given
 * instance to T through Convert.ChangeType.
 */
using System;

public class EventArguments {

    Type targetType;

    public EventArguments(Type targetType)
    {
        this.targetType = targetType;
    }

    public T GetArgsObj<T>(EventArguments input) where T : EventArguments
    {
        return (T)Convert.ChangeType(input, typeof(T));
    }

    public Type TargetType
    {
        get
        {
            return targetType;
        }
    }
}
