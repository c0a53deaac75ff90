/*
 * Shows a full-screen overlay for a set time whenever an E_CameraOverlays event arrives: the cat
 * overlay for catTime, the others for overlayTime, each by its own coroutine, while CatIsOnCamera
 * mirrors whether the cat overlay is active.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Shows the camera overlays (the beast glow, the red flash of a hit, the cat over the screen)
/// for their time. CatIsOnCamera holds while the cat overlay shows.
/// </summary>
public class CameraOverlayEffects : MonoBehaviour, EventListener
{
    /// <summary>
    /// Static, so it outlives this object; Awake and OnDestroy reset it to false.
    /// </summary>
    public static bool CatIsOnCamera { get; private set; }

    public GameObject beastHyperOverlay;
    public GameObject damageOverlay;
    public GameObject catOverlay;

    public float overlayTime = 0.3f;
    public float catTime = 4f;

    void Awake()
    {
        CatIsOnCamera = false;
        beastHyperOverlay.SetActive(false);
        damageOverlay.SetActive(false);
        catOverlay.SetActive(false);

        Eve.Listen<E_CameraOverlays>(ShowOverlay, this);
    }

    void OnDestroy()
    {
        CatIsOnCamera = false;
        Eve.CancelListener(this, "CameraOverlayEffects");
    }

    private void ShowOverlay(BaseEvent bEvent)
    {
        // Effects other than the three listed show nothing.
        switch ((bEvent as E_CameraOverlays).Effect)
        {
            case CameraOverlays.BEAST_HYPER:
                StartCoroutine(Show(beastHyperOverlay, overlayTime));
                break;
            case CameraOverlays.DAMAGE:
                StartCoroutine(Show(damageOverlay, overlayTime));
                break;
            case CameraOverlays.CAT:
                StartCoroutine(Show(catOverlay, catTime));
                break;
        }
    }

    private IEnumerator Show(GameObject overlay, float time)
    {
        overlay.SetActive(true);
        // Read from the cat overlay itself, so any overlay's coroutine keeps the flag in step when
        // it starts and ends.
        CatIsOnCamera = catOverlay.activeSelf;

        yield return new WaitForSeconds(time);

        overlay.SetActive(false);
        CatIsOnCamera = catOverlay.activeSelf;
    }
}
