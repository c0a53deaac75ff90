/*
 * Event with four loosely typed parameters; the Optional attributes give callers defaults of empty
 * string, -1, WeaponType.NONE and false, so any trailing arguments can be left out.
 */
using System.Runtime.InteropServices;

public class E_View : BaseEvent
{
    public int numParam;
    public string strParam;
    public WeaponType weaponParam;
    public bool boolParam;

    public E_View([Optional,DefaultParameterValue("")] string str,
                   [Optional, DefaultParameterValue(-1)] int num,
                   [Optional, DefaultParameterValue(WeaponType.NONE)] WeaponType weaponType,
                   bool boolVal = false)
    {
        strParam = str;
        numParam = num;
        weaponParam = weaponType;
        boolParam =  boolVal;
    }
}
