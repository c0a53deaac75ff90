/*
 * Keeps a tally of enemies by name and mirrors it as a scrolling list of UI tabs, one per distinct
 * name. AddEntry and RemoveEntry change the EnemyEntry counts in enemies, then create, update or
 * destroy the matching UIEnemyEntry in _selectedEnemies; the two lists are paired by name. One
 * frame after a tab is added or removed, the content area grows or shrinks by 100 units. ClearList
 * destroys every tab and resets both lists and the content area to empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Name-and-count pair; the count changes only through the methods below.
/// </summary>
public class EnemyEntry
{
    private int _count;
    private string _name;

    public EnemyEntry(string Name, int count)
    {
        _name = Name;
        _count = count;
    }

    public int Count
    {
        get { return _count; }
    }

    public string Name
    {
        get { return _name; }
    }

    public void IncreaseCount()
    {
        _count = _count + 1;
    }

    /// <summary>
    /// Returns the count from before the decrement, so a count of 1 returns 1 and leaves the entry
    /// at 0.
    /// </summary>
    public int DecreaseCount()
    {
        return _count--;
    }

    public void SetCount(int number)
    {
        _count = number;
    }

    public void ResetCount()
    {
        _count = 0;
    }
}

public class EnemySelection : MonoBehaviour
{
    private const int entrySize = 100;

    public UIEnemyEntry enemyEntryPrefab;
    public RectTransform viewPort;
    public RectTransform content;

    public Scrollbar scrollBar;

    List<EnemyEntry> enemies = new List<EnemyEntry>();
    List<UIEnemyEntry> _selectedEnemies = new List<UIEnemyEntry>();


    public List<EnemyEntry> GetEnemyList
    {
        get
        { return enemies; }
    }

    public void AddEntry(string enemyName)
    {
        // Names act as unique keys: an existing entry is incremented instead of a duplicate being
        // added.
        EnemyEntry newEntry = enemies.Find(item => item.Name == enemyName);

        if (newEntry == null)
        {
            newEntry = new EnemyEntry(enemyName, 1);
            enemies.Add(newEntry);
            AddUITab(newEntry);
        }
        else
        {
            newEntry.IncreaseCount();
            UpdateUI(newEntry);
        }
    }

    public void RemoveEntry(string enemyName)
    {
        EnemyEntry removeEntry = enemies.Find(item => item.Name == enemyName);

        if (removeEntry != null)
        {
            // result is the old count, so result == 1 means the entry has just reached 0; its tab
            // is updated to 0 first and then removed along with the entry.
            int result = removeEntry.DecreaseCount();
            UpdateUI(removeEntry);

            if (result == 1)
            {
                RemoveTab(removeEntry);
                enemies.Remove(removeEntry);
            }
        }
    }

    public void ClearList()
    {
        foreach (UIEnemyEntry entry in _selectedEnemies)
        {
            Destroy(entry.gameObject);
        }

        // Clears the height built up by WaitEndOfFrame; for example, three tabs had made it 300.
        content.sizeDelta = Vector2.zero;
        content.anchoredPosition = Vector2.zero;
        _selectedEnemies.Clear();
        enemies.Clear();
    }

    void AddUITab(EnemyEntry newEntry)
    {
        UIEnemyEntry tabEntry = Instantiate(enemyEntryPrefab);
        tabEntry.UpdateEntry(newEntry.Name, newEntry.Count);

        // Passing false keeps the prefab's local layout values instead of preserving its world
        // position under the new parent.
        tabEntry.transform.SetParent(content, false);
        _selectedEnemies.Add(tabEntry);

        StartCoroutine(WaitEndOfFrame(true));
    }

    void RemoveTab(EnemyEntry newEntry)
    {
        UIEnemyEntry removeEntry = _selectedEnemies.Find(item => item.EnemyName == newEntry.Name);

        _selectedEnemies.Remove(removeEntry);
        Destroy(removeEntry.gameObject);

        StartCoroutine(WaitEndOfFrame(false));
    }

    void UpdateUI(EnemyEntry newEntry)
    {
        UIEnemyEntry tab = _selectedEnemies.Find(item => item.EnemyName == newEntry.Name);

        tab.UpdateCount(newEntry.Count);
    }

    /// <summary>
    /// Waits for the end of the frame so the size change applies after the tab has been
    /// instantiated or destroyed.
    /// </summary>
    IEnumerator WaitEndOfFrame(bool added)
    {
        yield return new WaitForEndOfFrame();

        if (added)
        {
            Vector2 temp = content.sizeDelta;
            temp.y += entrySize;
            content.sizeDelta = temp;

            // When the scrollbar is showing, the scrollbar is set to 0 and the content moves up by
            // one entry height.
            if (scrollBar.gameObject.activeSelf)
            {
                scrollBar.value = 0f;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y + entrySize);
            }
        }
        else
        {
            Vector2 temp = content.sizeDelta;
            temp.y -= entrySize;
            content.sizeDelta = temp;

            // When the scrollbar is showing, the scrollbar is set to 1 and the content moves down
            // by one entry height.
            if (scrollBar.gameObject.activeSelf)
            {
                scrollBar.value = 1f;
                content.anchoredPosition = new Vector2(content.anchoredPosition.x, content.anchoredPosition.y - entrySize);
            }
        }

        // Applies the size and position changes to the canvas at once instead of waiting for the
        // next layout pass.
        Canvas.ForceUpdateCanvases();
    }
}
