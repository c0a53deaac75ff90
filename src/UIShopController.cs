/*
 * Shop UI controller that uses UIController's behaviour unchanged.
 */
using UnityEngine;

public class UIShopController : UIController 
{

}
