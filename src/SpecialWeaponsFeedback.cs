/*
 * Creates the effect objects for the special weapons named in a list and provides switches for
 * them. Init loads a prefab from Resources for each recognised name, parents it here at zero local
 * position and stores it; names it does not recognise are ignored. Each setter expects Init to
 * have created its object. SetBloodActive detaches the blood pool and destroys it after 2 s, so it
 * works once per Init.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpecialWeaponsFeedback : MonoBehaviour
{
    public GameObject bloodPool;
    public GameObject rapture;
    public GameObject thawsIce;
    public Animator thawAnimator;
    const string Break = "Break";

    public void Init(List<string> weapons)
    {
        // A name listed twice creates a second instance, and the field keeps only the newer one.
        foreach (string str in weapons)
        {
            switch (str)
            {
                case "HESUS TOAST":
                    rapture = Instantiate(Resources.Load<GameObject>("Prefabs/Game/Weapons/Hesus Toast Ray")) as GameObject;
                    rapture.transform.SetParent(gameObject.transform);
                    rapture.transform.localPosition = Vector3.zero;
                    break;
                case "THAW'S HAMMER":
                    thawsIce = Instantiate(Resources.Load<GameObject>("Prefabs/Game/Weapons/Thaw's_Hammer_Freeze")) as GameObject;
                    // Cached for BreakIce's Break trigger.
                    thawAnimator = thawsIce.GetComponentInChildren<Animator>();
                    thawsIce.transform.SetParent(gameObject.transform);
                    thawsIce.transform.localPosition = Vector3.zero;
                    break;
                case "THE DWARF MAKER":
                    bloodPool = Instantiate(Resources.Load<GameObject>("Prefabs/Game/Weapons/DwarfMaker_BloodSplat")) as GameObject;
                    bloodPool.transform.SetParent(gameObject.transform);
                    bloodPool.transform.localPosition = Vector3.zero;
                    break;
            }

        }
    }



    public void SetBloodActive(bool state)
    {
        // Detached so the splat stays in place when this object moves. The field still points to
        // it until it is destroyed.
        bloodPool.transform.SetParent(null);
        bloodPool.SetActive(state);
        Destroy(bloodPool, 2);
    }

    public void SetRaptureActive(bool state)
    {
        rapture.SetActive(state);
    }

    public void BreakIce()
    {
        thawAnimator.SetTrigger(Break);
    }
    public void SetThawActive(bool state)
    {
        thawsIce.SetActive(state);
    }
}
