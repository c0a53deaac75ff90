/*
 * A popup type that adds no behaviour to its PopUp base.
 */
using UnityEngine.UI;

public class UISoftLoader : PopUp 
{ 

}
