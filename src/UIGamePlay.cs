/*
 * Holds references to the gameplay HUD parts and passes calls on to them: score reads and resets,
 * combo hits, opening the pause panel and showing or hiding the whole object. Awake caches the
 * RectTransform so that Start can size it.
 */
using UnityEngine;

public class UIGamePlay : MonoSingleton<UIGamePlay>, EventListener
{
    public UIHealthAndBeastBar healthAndBeast;
    public UIIllumi uiIllumi;
    public UIWheel uiWheel;
    public UIScore score;
    public UICombo combo;
    public GameObject settings;
    public UIControlsManager controlsManager;
    private RectTransform rectTransform;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    private void Start()
    {
        // With both offsets at zero, the rect's edges sit exactly on its anchors.
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
    }

    private void OnDestroy()
    {
        Eve.CancelListener(this, "UIGamePlay");
    }

    public void OpenSettings()
    {
        MonoSingleton<SoundManager>.Instance.PlayFXSound(UIAudio.General, false);
        PrefabMonoSingleton<PanelManager>.Instance.LoadPanel("Pause Panel", string.Empty);
    }

    public int GetScore()
    {
        return score.Score;
    }

    public void ResetScore()
    {
        score.ResetScore();
    }

    public void ComboHit(Combo.ComboPhase phase, int count = 0, float Damage = 0f)
    {
        combo.ComboHit(phase, count);
        // The same count goes to both the combo display and the score; a failed combo scores
        // nothing.
        if (phase != Combo.ComboPhase.FAIL)
        {
            score.IncreaseScore(Damage, count);
        }
    }

    public void HideUI(bool state)
    {
        // The argument is the active state, so true shows the HUD and false hides it, despite the
        // method's name.
        gameObject.SetActive(state);
    }
}
