/*
 * Drives the scripted part of the menu tutorial as a chain of overlay phases. SelectPhase plays an
 * overlay animation on a named UI element and hands it a callback. Each callback performs its step
 * (opening a tab or panel, firing weapon events, logging a screen) and usually calls SelectPhase
 * with the next id, so one call with WEAPONS, WEAPON_SHOP or LABS sets off a whole run of steps.
 * The weapon box and purchase steps close the overlay instead, and the purchase step starts the
 * chat dialog once, guarded by safeCheck. The final step loads the first lab round and marks the
 * tutorial completed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TutorialOverlayBehavior : MonoBehaviour {

    /// <summary>
    /// Receives ActivateChatBackground when the purchase step completes.
    /// </summary>
    public TutorialManagerPart2 manager;
    public OverlaysAnimator overlayAnimator;
    /// <summary>
    /// Optional. Only the LABS phase uses it, falling back to the TutorialHackHelper singleton when
    /// it is unassigned.
    /// </summary>
    public TutorialHackHelper helper;

    public enum OverlayID { FIGHT, WEAPONS, WEAPON_SHOP, WEAPON_BOX, KATANA, PURCHASE_BUTTON, LABS, ROUND_1, SLOT_1, EQUIP_KATANA, EQUIP_GUITAR, EQUIP_BUTTON_KATANA, EQUIP_BUTTON_GUITAR, BACK, START_FIGHT, }

    /// <summary>
    /// Set once the post-purchase completion has run and never cleared, so the dialog starts at
    /// most once per instance and SafePath knows whether to step in.
    /// </summary>
    private bool safeCheck = false;

    public void SelectPhase(OverlayID id)
    {
        Debug.Log("got here -> " + id);
        // Each case pairs an animation target name and callback with fixed values for the helper's
        // ChangeCycleState. Ids without a case, such as FIGHT, change nothing beyond the log line.
        switch (id)
        {
            case OverlayID.WEAPONS:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_POSTER, "Weapons Tab Image", 0f, new Action(this.WeaponsTab));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(988.5f, -130f), new Vector3(0.58f, 0.444f, 0.58f));
                break;
            case OverlayID.WEAPON_BOX:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.BIG_POSTER, "Weapons Box Poster", 0f, new Action(this.WeaponBoxPoster));
                // Only this phase calls ShiftWeaponsTab before changing the helper state.
                TutorialHackHelper.instance.ShiftWeaponsTab();
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(-241f, -37f), new Vector3(0.85f, 0.922f, 0.58f));
                break;
            case OverlayID.WEAPON_SHOP:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.BIG_POSTER, "Weapon Shop Poster", 0f, new Action(this.OpenWeaponShop));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(-755f, -37f), new Vector3(0.85f, 0.922f, 0.58f));
                break;
            case OverlayID.KATANA:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_POSTER, "KATANA", 0.5f, new Action(this.SelectKatana));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(-782f, -236f), new Vector3(0.85f, 0.922f, 0.58f));
                break;
            case OverlayID.PURCHASE_BUTTON:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_POSTER, "Weapon Shop Purchase Button", 1f, new Action(this.PurchaseButtonPressed));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(642f, -533f), new Vector3(1f, 0.3f, 0.58f));
                break;
            case OverlayID.LABS:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.BIG_POSTER, "Labs", 0f, new Action(this.LabsPoster));
                if (helper == null)
                {
                    TutorialHackHelper.instance.ChangeCycleState(new Vector2(-693f, -37f), new Vector3(0.85f, 0.922f, 0.58f));
                }
                else
                {
                    helper.ChangeCycleState(new Vector2(-693f, -37f), new Vector3(0.85f, 0.922f, 0.58f));
                }
                break;
            case OverlayID.ROUND_1:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.BIG_POSTER, "Lab_Round_1", 1f, new Action(this.RoundOne));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(-350f, -37f), new Vector3(0.85f, 0.922f, 0.58f));
                break;

            case OverlayID.SLOT_1:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.BIG_POSTER, "Slot 1", 1f, new Action(this.SlotOne));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(-228f, 50f), new Vector3(0.74f, 0.657f, 0.55f));
                break;
            case OverlayID.EQUIP_GUITAR:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_POSTER, "WS GUITAR", 1f, new Action(this.EquipGuitar));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(-806.5f, 238f), new Vector3(0.747f, 0.823f, 0.55f));
                break;
            case OverlayID.EQUIP_BUTTON_GUITAR:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_BUTTON, "WS Equip Button", 0f, new Action(this.EquipGuitarButton));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(477.8f, -451.2f), new Vector3(0.866f, 0.648f, 0.55f));
                break;

            case OverlayID.EQUIP_KATANA:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_POSTER, "WS KATANA", 0f, new Action(this.EquipKatana));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(-806.5f, -186f), new Vector3(0.747f, 0.823f, 0.55f));
                break;
            case OverlayID.EQUIP_BUTTON_KATANA:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_BUTTON, "WS Equip Button", 0f, new Action(this.EquipKatanaButton));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(477.8f, -451.2f), new Vector3(0.866f, 0.648f, 0.55f));
                break;
            case OverlayID.BACK:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_CYCLE, "Back Arrow", 0f, new Action(this.BackButton));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(-1015.5f, -526.2f), new Vector3(0.541f, 0.648f, 0.55f));
                break;
            case OverlayID.START_FIGHT:
                this.overlayAnimator.PlayAnimation(OverlaysAnimator.OverlayType.SMALL_BUTTON, "Fight Button Text", 1f, new Action(this.StartFightButton));
                TutorialHackHelper.instance.ChangeCycleState(new Vector2(650f, -523.4f), new Vector3(1.153f, 0.785f, 0.55f));
                break;


        }
    }

    /// <summary>
    /// Callback of WEAPONS: opens the weapons tab, then moves straight on to the weapon box phase.
    /// </summary>
    private void WeaponsTab()
    {
        EventBuilder.Build(ScreenNames.IS.WEAPONS_TAB_TUT_4);
        MonoSingleton<MainMenuTabNavigation>.Instance.OpenTab(MainMenuTabNavigation.TabID.WEAPONS);
        this.SelectPhase(OverlayID.WEAPON_BOX);
    }

    private void WeaponBoxPoster()
    {
        Debug.Log("WeaponBoxPoster()");
        EventBuilder.Build(ScreenNames.IS.WEAPON_BOX_OPEN_TUT_5);
        // Announces a GUITAR purchase and zeroes positive weapon points before loading the box
        // panel with GUITAR. A zero or negative balance is left as it is.
        Eve.TriggerEvent(new E_WeaponPurchased("GUITAR"));
        if (WeaponPointsSystem.AvailablePoints > 0)
        {
            WeaponPointsSystem.AvailablePoints = 0;
        }
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Weapon Box Panel", "GUITAR");
        // The chain stops here; the next phase has to be started by another SelectPhase call.
        overlayAnimator.Close();
    }

    private void OpenWeaponShop()
    {
        EventBuilder.Build(ScreenNames.IS.WEAPONS_TAB_TUT_6);
        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(MainMenuPanelNavigation.PanelID.WEAPON_SHOP, null, true, MainMenuPanelNavigation.TransitionID.NONE);
        this.SelectPhase(OverlayID.KATANA);
    }

    private void SelectKatana()
    {
        EventBuilder.Build(ScreenNames.IS.WEAPONS_SHOP_TUT_7);
        Eve.TriggerEvent(new E_UIWeaponSelected("KATANA"));
        this.SelectPhase(OverlayID.PURCHASE_BUTTON);
    }

    private void PurchaseButtonPressed()
    {
        // The cast assumes the KATANA entry is a WeaponItem; the cost comes from its rarity.
        WeaponItem itemData = (WeaponItem)WeaponDataLoader.GetWeaponData("KATANA");
        int amount = HCSystem.HCCostFromRarity(itemData.weaponRarety);

        // Already owned: skip spending, run the completion directly and close the overlay.
        // SafePath is not started on this path.
        if (itemData.unlocked || WeaponDataLoader.PurchasedWeapon.Contains("KATANA"))
        {
            AwardAnimation_Event_Animation_Completed();
            overlayAnimator.Close();
            return;
        }

        // The delegate given to TrySpendHC announces the KATANA purchase and saves it only if it
        // is not already saved. It then subscribes the completion to the end of the award
        // animation before closing the overlay.
        HCSystem.TrySpendHC(amount, string.Empty, delegate {
            Eve.TriggerEvent(new E_WeaponPurchased("KATANA"));

            if (!WeaponDataLoader.PurchasedWeapon.Contains("KATANA"))
            {
                WeaponDataLoader.SavePurchasedWeapons(new List<string> { "KATANA" });
            }

            AwardAnimation.Event_Animation_Completed += new AwardAnimation.AwardAnimationCompletedDelegate(AwardAnimation_Event_Animation_Completed);
            overlayAnimator.Close();
        }, null);

        // Started whatever TrySpendHC does, so the completion still runs 1.5 s later if the
        // callback or the award animation has not triggered it.
        StartCoroutine(SafePath());
    }

    private void LabsPoster()
    {
        EventBuilder.Build(ScreenNames.IS.ROUND_SELECT_TUT_11);
        // Opens round selection with the LABS argument, then points at the first round.
        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(MainMenuPanelNavigation.PanelID.ROUND_SELECTION, "LABS", true, MainMenuPanelNavigation.TransitionID.NONE);
        SelectPhase(OverlayID.ROUND_1);
    }

    private void RoundOne()
    {
        EventBuilder.Build(ScreenNames.IS.WEAPON_SELECT_TUT_12);
        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(MainMenuPanelNavigation.PanelID.WEAPONS_EQUIP, null, true, MainMenuPanelNavigation.TransitionID.NONE);
        SelectPhase(OverlayID.SLOT_1);
    }

    private void SlotOne()
    {
        EventBuilder.Build(ScreenNames.IS.WEAPON_EQUIP_TUT_13);
        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(MainMenuPanelNavigation.PanelID.WEAPONS_SELECTION, null, true, MainMenuPanelNavigation.TransitionID.NONE);
        SelectPhase(OverlayID.EQUIP_GUITAR);
    }

    private void EquipGuitar()
    {
        Eve.TriggerEvent(new E_UIWeaponSelected("GUITAR"));
        this.SelectPhase(OverlayID.EQUIP_BUTTON_GUITAR);
    }

    private void EquipGuitarButton()
    {
        // The guitar goes into slot 0 and, in EquipKatanaButton, the katana into slot 1. The event
        // and the saved data both get the same slot.
        Eve.TriggerEvent(new E_WeaponEquip("GUITAR", 0, true));
        GameDataLoader.EquipedWeapon("GUITAR", 0);
        this.SelectPhase(OverlayID.EQUIP_KATANA);
    }

    private void EquipKatana()
    {
        Eve.TriggerEvent(new E_UIWeaponSelected("KATANA"));
        this.SelectPhase(OverlayID.EQUIP_BUTTON_KATANA);
    }

    private void EquipKatanaButton()
    {
        Eve.TriggerEvent(new E_WeaponEquip("KATANA", 1, true));
        GameDataLoader.EquipedWeapon("KATANA", 1);
        this.SelectPhase(OverlayID.BACK);
    }

    private void BackButton()
    {
        EventBuilder.Build(ScreenNames.IS.WEAPON_SELECT_TUT_14);
        // Returning from the selection list queues the START_FIGHT overlay, then reopens the equip
        // panel.
        this.SelectPhase(OverlayID.START_FIGHT);
        MonoSingleton<MainMenuPanelNavigation>.Instance.OpenPanel(MainMenuPanelNavigation.PanelID.WEAPONS_EQUIP, null, true, MainMenuPanelNavigation.TransitionID.NONE);
    }

    private void StartFightButton()
    {
        // Last step of the chain: starts loading the round scene, then records completion with
        // OneSignal, AppsFlyer, the screen log and GameDataLoader.
        LoadingManager.LoadScene("Lab_Round_1");
        OneSignalHandler.RegisterTag(OneSignalHandler.handledTags.TUTORIAL_COMPLETE, null);
        AppsFlyerLayer.CustomEvent("tutorial_complete", null);
        EventBuilder.Build(ScreenNames.IS.END_TUT_15);
        GameDataLoader.TutorialCompleted();
    }

    private IEnumerator SafePath()
    {
        // Example: if the award animation finishes after 0.8 s, safeCheck is already true at 1.5 s
        // and this does nothing. Otherwise the completion runs here and the overlay closes.
        yield return new WaitForSeconds(1.5f);

        if (!safeCheck)
        {
            AwardAnimation_Event_Animation_Completed();
            overlayAnimator.Close();
        }
    }

    void AwardAnimation_Event_Animation_Completed()
    {
        // Both the award animation and SafePath can call this; the flag lets only the first call
        // through.
        if (safeCheck)
        {
            return;
        }

        safeCheck = true;

        manager.ActivateChatBackground();
        UIDialogs sys = PrefabMonoSingleton<UIDialogs>.Instance;
        sys.StartDialog("TUTORIAL_DIALOGUE_6");

        // Removing a new delegate instance works because delegate equality compares target and
        // method. It is harmless when the subscription was never made, as on the already-owned
        // path.
        AwardAnimation.Event_Animation_Completed -= new AwardAnimation.AwardAnimationCompletedDelegate(AwardAnimation_Event_Animation_Completed);
        EventBuilder.Build(ScreenNames.IS.DIALOGUE_TUT_8);
    }
}
