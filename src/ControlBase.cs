/*
 * Base for an input scheme. It holds the axis and button names a scheme reads, which stay empty
 * until a subclass constructor fills them. Conditions tells whether the scheme may be used, and
 * OnSelected and OnUnselected are empty hooks that ControllerHandler calls when it picks or drops
 * a scheme.
 */
using UnityEngine;

public class ControlBase: IControl
{
    public delegate bool isController();

    protected isController basicCondition;

    protected string _attackKey = string.Empty;
    protected string _actionKey = string.Empty;
    protected string _swapKey = string.Empty;
    protected string _horrizontal = string.Empty;
    protected string _vertical = string.Empty;
	protected string _unleash = string.Empty;

    #region PROPERTIES
    public string Attack
    {
        get
        { 
            return _attackKey;
        }
    }

    public string Action
    {
        get
        {
            return _actionKey;
        }
    }

    public string Horizontal
    {
        get
        {
            return _horrizontal;
        }
    }

    public string Vertical
    {
        get
        {
            return _vertical;
        }
    }

    public string Swap
    {
        get
        {
            return _swapKey;
        }
    }

	public string Unleash
	{
		get
		{
			return _unleash;
		}
	}
    #endregion

    public virtual bool Conditions()
    {
        // basicCondition must be set, normally by a subclass constructor, before this runs; a null
        // delegate throws here.
        if (!basicCondition.Invoke())
            return false;
        
        return true;
    }

    public virtual void OnSelected()
    {
        
    }

    public virtual void OnUnselected()
    {
       
    }
}
