using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The challenges tab's cards: one for each of today's challenges whose reward is still to claim,
/// in the order they were picked; the cards left over are hidden. The challenges manager shows it
/// until the final card is claimed.
/// </summary>
public class ChallengesTabManager : MonoBehaviour
{
    public ChallengeCard[] cards;

    /// <summary>
    /// In Start, after the challenges manager has made or reloaded today's picks in its Awake.
    /// </summary>
    void Start()
    {
        List<string> ids = ChallengeDataLoader.TodaysIds;
        for (int i = 0; i < cards.Length; i++)
        {
            if (i < ids.Count)
            {
                cards[i].InitCard(ids[i], ChallengeDataLoader.GetCardChallengeInfo(ids[i]));
            }
            else
            {
                cards[i].gameObject.SetActive(false);
            }
        }
    }
}
