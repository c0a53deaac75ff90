/*
 * Shows progress toward buying a weapon box as current/cost currency and opens the box panel when
 * the player can afford it. The cost comes from configuration in Awake. The current amount is read
 * from saved game data on enable and on back-button events, and is also adjusted by
 * collected-currency events. At or above the cost the animator is enabled; below it, the poster
 * sprite captured in OnEnable is restored and the animator stopped.
 */
using System.Collections.Generic;
using UI = UnityEngine.UI;
using UnityEngine;

public class UIWeaponBox : MonoBehaviour, EventListener
{
    #region PUBLIC_VARIABLES

    public UI.Text illumiComponent;

    public UI.Image poster;

    public Animator animator;

    #endregion

    #region PRIVATE_VARIABLES

    

    private int maxIllumi;

    private int currentIllumi;

    private Sprite InitialImage;


    #endregion

    #region UNITY_METHODS

    void Awake()
    {
        Eve.Listen<E_PlayerCollectedIllumi>(IllumiCollected, this);
        Eve.Listen<E_BackButtonClicked>(UpdatePosterIllumiDisplay, this);
        maxIllumi = ConfigurationLoader.Configuration.weapon_pack_currency_purchase_cost;
    }

    void OnEnable()
    {
        // Captured on every enable, before UpdatePosterIllumiDisplay may switch the animator on;
        // UpdateIllumiScreen puts this sprite back whenever the amount is below the cost.
        InitialImage = poster.sprite;

        UpdatePosterIllumiDisplay();
    }

    #endregion

    #region PUBLIC_METHODS

    public void UpdatePosterIllumiDisplay(BaseEvent e = null)
    {
        currentIllumi = GameDataLoader.GameData.currentIllumi;
        // Negative saved amounts are shown as zero.
        if (currentIllumi < 0)
        {
            currentIllumi = 0;
        }
        UpdateIllumiScreen();
    }

    public void OpenBox()
    {
        // Uses the cached amount rather than re-reading saved data, so it reflects the last
        // refresh or collected event.
        if (currentIllumi >= maxIllumi)
        {
            EventBuilder.Build(AdCategories.IS.WEAPONS_TAB_MM, AdActions.IS.WEAPON_BOX_SPEND, AdLabels.IS.SOFT_SINK, AdValues.IS.CURRENCY, new Dictionary<string, object>
            {
                { "currency",  maxIllumi.ToString()}
            });

            EventBuilder.Build(AdCategories.IS.WEAPONS_TAB_MM, AdActions.IS.WEAPON_BOX_RECEIVED, AdLabels.IS.DEFAULT, AdValues.IS.UNIT);

            if (GameDataLoader.GameData.firstTimeWeaponBox)
            {
                EventBuilder.Build(AdCategories.IS.WEAPONS_TAB_MM, AdActions.IS.WEAPON_BOX_FIRST_RECEIVED, AdLabels.IS.LAST_ROUND, AdValues.IS.UNIT);

                // Cleared after the first purchase, so the first-box event is sent once per save.
                GameDataLoader.GameData.firstTimeWeaponBox = false;
            }

            PanelManager.Instance.LoadPanel("Weapon Box Panel", string.Empty);

            NotificationManager.Instance.UpdateNotifications(NotificationManager.NotificationsID.WEAPON_BOX);
        }
        else
        {
            EventBuilder.Build(AdCategories.IS.WEAPONS_TAB_MM, AdActions.IS.WEAPON_BOX_LOCKED);

            PopUpManager.Instance.LoadPopUp("Weapon Box Popup", string.Empty);
        }
    }

    #endregion

    #region PRIVATE_METHODS

    private void UpdateIllumiScreen()
    {
        // Example: 150 held against a cost of 200 shows 150/200, restores the poster and stops the
        // animator.
        illumiComponent.text = currentIllumi + "/" + maxIllumi;

        if (currentIllumi >= maxIllumi)
        {
            animator.enabled = true;
        }
        else
        {
            poster.sprite = InitialImage;
            animator.enabled = false;
        }
    }

    private void IllumiCollected(BaseEvent bEvent)
    {
        E_PlayerCollectedIllumi illumiEvent = bEvent as E_PlayerCollectedIllumi;

        // Collected amounts are added to the cached count.
        currentIllumi += illumiEvent.IllumiAmount;
        Debug.Log("why am I in here? this makes no sense Oo");
        if(currentIllumi < 0)
        {
            currentIllumi = 0;
        }

        UpdateIllumiScreen();
    }

    #endregion
}
