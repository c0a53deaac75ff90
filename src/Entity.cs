/*
 * Base for scene objects that receive animation events; the default trigger handler does nothing.
 */
using UnityEngine;

public abstract class Entity : MonoBehaviour
{
    #region AnimationInterface

    public virtual void OnAnimationTrigger(AnimationEvents aEvent)
    {

    }

    #endregion
}
