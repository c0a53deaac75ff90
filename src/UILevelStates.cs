/*
 * Shows a level's lock and completion badges; OnEnable resets both, because UpdateUI can only
 * clear the lock and raise the completed badge.
 */
using UnityEngine;
using UnityEngine.UI;
public class UILevelStates : MonoBehaviour
{
    public Image locked;
    public Image completed;

    private void OnEnable()
    {
        locked.enabled = true;
        completed.enabled = false;
    }
    public void UpdateUI(LevelData RoundInfo)
    {
        if (RoundInfo.completed)
        {
            completed.enabled = true;
        }
        if (RoundInfo.unlocked)
        {
            locked.enabled = false;
        }
    }
}
