/*
 * Shows a running notification count for the ids it lists. It registers with NotificationManager
 * between Start and OnDestroy so the manager can push count changes into it. The counter is
 * clamped at zero, and the whole object is hidden whenever the count is not positive.
 */
using UnityEngine;
using UI = UnityEngine.UI;

public class UINotificationIndicator : MonoBehaviour
{
    #region PUBLIC_VARIABLES

    public UI.Text notificationNumber;

    public NotificationManager.NotificationsID[] ids;

    #endregion

    #region PRIVATE_VARIABLES

    private int notificationCount = 0;

    #endregion

    void Start()
    {
        NotificationManager.Instance.RegisterIndicator(this);
    }

    void OnDestroy()
    {
        NotificationManager.Instance.UnRegisterIndicator(this);
    }

    public void Reset()
    {
        notificationCount = 0;

        ToggleIndicator(notificationCount);
    }

    public void UpdateNotificationCounter(int value)
    {
        notificationCount += value;

        ToggleIndicator(notificationCount);

        Render();
    }

    private void ToggleIndicator(int value)
    {
        // Example: a count of 2 updated by -3 gives -1, which is reset to 0 and hides the object;
        // Render then writes 0 into the hidden text.
        if(notificationCount > 0)
        {
            gameObject.SetActive(true);
        }
        else
        {
            if(notificationCount < 0)
            {
                notificationCount = 0;
            }
            gameObject.SetActive(false);
        }
    }

    private void Render()
    {
        notificationNumber.text = notificationCount.ToString();
    }
}
