using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown sign for a timed danger or opening: shows the whole seconds left. A sign that keeps
/// its own place (a train's sign, which TrainWarning moves) ignores the corner; any other sign
/// stands in that corner of the camera's view, inset by cornerOffset.
/// </summary>
public class WarningCountDown : MonoBehaviour
{
    public Text timerText;
    public Vector2 cornerOffset = new Vector2(2, 2);

    private bool keepPosition;
    private WarningSignPosition corner;

    private void LateUpdate()
    {
        if (!keepPosition)
        {
            PlaceInCorner();
        }
    }

    public void ActivateAnim(bool keepPosition, WarningSignPosition corner)
    {
        this.keepPosition = keepPosition;
        this.corner = corner;
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Rounds up, so the sign reads 1 through the last second and never below 0.
    /// </summary>
    public void UpdateTimer(float time)
    {
        timerText.text = Mathf.CeilToInt(Mathf.Max(time, 0)).ToString();
    }

    public void DeactivateAnim()
    {
        gameObject.SetActive(false);
    }

    private void PlaceInCorner()
    {
        CameraFollow cam = MonoSingleton<GameSceneManager>.Instance.CamFollow;
        Vector3 position = transform.position;

        if (corner == WarningSignPosition.TOP_LEFT || corner == WarningSignPosition.BOTTOM_LEFT)
        {
            position.x = cam.Min.x + cornerOffset.x;
        }
        else
        {
            position.x = cam.Max.x - cornerOffset.x;
        }

        if (corner == WarningSignPosition.TOP_LEFT || corner == WarningSignPosition.TOP_RIGHT)
        {
            position.y = cam.Max.y - cornerOffset.y;
        }
        else
        {
            position.y = cam.Min.y + cornerOffset.y;
        }

        transform.position = position;
    }
}
