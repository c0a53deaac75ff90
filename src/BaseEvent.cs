using System.Collections.Generic;
using System;
/// <summary>
/// used to encapsulate response types, if more than one is needed
/// </summary>
public class BaseEvent
{
    // hold maps from response type -> base responses
    private Dictionary<Type, List<BaseResponse>> responsePool;
    #region public methods
    /// <summary>
    /// default constructor
    /// </summary>
    public BaseEvent()
    {
        this.responsePool = new Dictionary<Type, List<BaseResponse>>();
    }

    /// <summary>
    /// add a response to the responses map
    /// <param name="response">BaseResponse to add</param>
    /// </summary>
    public void AddResponse(BaseResponse response)
    {
        // The runtime type is used, not the declared one, so a subclass is stored under its own
        // key.
        Type psType = response.GetType(); // get the runtime type
        // if the response pool doesn't contain the response type, add it
        if (!this.responsePool.ContainsKey(psType))
        {
            this.responsePool.Add(psType, new List<BaseResponse>());
        }
        // add response to the map
        this.responsePool[psType].Add(response);
    }
    /// <summary>
    /// get all of the responses of the given type
    /// <param name="type">type to retrieve responses of</param>
    /// </summary>
    public BaseResponse[] GetResponsesOfType(Type type)
    {
        // Returns null, not an empty array, when no response of that type was added. Callers must
        // check for it.
        if (this.responsePool.ContainsKey(type))
        {
            return this.responsePool[type].ToArray();
        }
        return null;
    }
    #endregion
}

/// <summary>
/// base response which all responses to the event system must implement
/// </summary>
public abstract class BaseResponse
{
}
