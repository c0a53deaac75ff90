/*
 * Slides the big weapon card into place each time a weapon is selected. The listener registered in
 * Awake snaps the card back to the anchored position recorded in Start, then tweens it over 0.1
 * seconds. Disabling the object restores that recorded position.
 */
using UnityEngine;

public class UIWeaponBigCardAnimation : MonoBehaviour, EventListener
{
    #region PRIVATE_VARIABLES

    RectTransform rectTransform;

    Vector3 initialPosition;

    #endregion


    #region UNITY_METHODS

    void Awake()
    {
        rectTransform = transform as RectTransform;

        Eve.Listen<E_UIWeaponSelected>(UIWeaponSlot_Event_ButtonPressed, this);
    }

    void Start()
    {
        initialPosition = rectTransform.anchoredPosition;
    }

    void OnDisable()
    {
        rectTransform.anchoredPosition = initialPosition;
    }

    #endregion

    #region PRIVATE_METHODS

    void UIWeaponSlot_Event_ButtonPressed(BaseEvent bEvent)
    {
        rectTransform.anchoredPosition = initialPosition;
        LeanTween.move(rectTransform, new Vector3(642f, 0f),0.1f);
    }

    #endregion
}
