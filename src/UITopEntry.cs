/*
 * One leaderboard row with name, score, picture and crown, backed by the last LeaderboardFBEntry
 * it received. UpdateEntry reactivates a row that the top players list hid and copies the entry
 * in; an entry with no picture keeps the current one.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITopEntry : MonoBehaviour
{
    public Text entryName;
    public Text entryScore;
    public Image entryPicture;
    public Image crown;

    public LeaderboardFBEntry Entry {get; private set;}

    public void UpdateEntry(LeaderboardFBEntry entry)
    {
        if (!this.gameObject.activeSelf)
        {
            this.gameObject.SetActive(true);
        }
        // A null entry only reactivates the row.
        if (entry != null)
        {
            Entry = entry;
            entryScore.text = Entry.Score.ToString();
            entryName.text = Entry.Name;
            if (entry.ProfilePicture != null)
            {
                entryPicture.sprite = entry.ProfilePicture;
            }
        }
    }

    public void SetPicture(Sprite picture)
    {
        if (picture != null)
        {
            entryPicture.sprite = picture ;
        }
    }

    public void EnableCrown()
    {
        crown.gameObject.SetActive(true);
    }

    public void UpdateScore(int score)
    {
        // An empty entry is created so a score can show before any entry arrives.
        if (Entry == null)
        {
            Entry = new LeaderboardFBEntry();
        }
        Entry.UpdateScore(score);
        entryScore.text = Entry.Score.ToString();

    }
}
