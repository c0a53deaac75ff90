using UnityEngine;

/// <summary>
/// The "completed" banner on a round card, shown only for a round won before.
/// </summary>
public class UIRoundCompleteBanner : MonoBehaviour
{
    public void Init(LevelData level)
    {
        gameObject.SetActive(level.completed);
    }
}
