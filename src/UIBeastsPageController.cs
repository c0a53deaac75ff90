/*
 * Builds the beast collection view each time it is enabled. It spawns enough pages for the
 * unlocked beasts, places one card per beast in page order and widens the page animator to match.
 * Everything spawned is destroyed on disable, so each enable rebuilds from fresh data. On first
 * start, the saved equipped beast is announced through a selection event.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBeastsPageController : MonoBehaviour
{
    /// <summary>
    /// Number of cards per page.
    /// </summary>
    private const int pageCount = 8;
    public UIBeastCard beastPrefab;
    public UIPageHandler pagePrefab;
    public PageAnimator pageAnimator;
    public Transform maskParent;

    private List<UIPageHandler> pages = new List<UIPageHandler>();
    private List<UIBeastCard> spawnedSlots = new List<UIBeastCard>();
    private int pageCounter;

    void OnEnable()
    {
        List<BeastsData> beasts = BeastsDataLoader.LoadUnlockedBeasts();

        // Pages are spawned first because each card is parented to a page by index.
        SpawnPages(beasts.Count);
        SpawnBeastCards(beasts);
    }

    void Start()
    {
        if (!string.IsNullOrEmpty(GameDataLoader.GameData.EquipedBeast))
        {
            BeastsData data = BeastsDataLoader.LoadBeast(GameDataLoader.GameData.EquipedBeast);
            // Start runs once per object, so later enables don't repeat this announcement.
            Eve.TriggerEvent(new E_BeastSelected(data));
        }
    }

    void OnDisable()
    {
        Clear();
    }

    #region Private API

    void SpawnBeastCards(List<BeastsData> beasts)
    {
        for (int i = 0; i < beasts.Count; i++)
        {
            // Moves to the next page at each multiple of 8, e.g. cards 0 to 7 go on page 0 and
            // card 8 on page 1.
            if (i > 0)
            {
                if (i % pageCount == 0)
                {
                    pageCounter++;
                }
            }
            UIBeastCard beast = Instantiate(beastPrefab);
            beast.transform.SetParent(pages[pageCounter].transform);
            beast.transform.localScale = Vector3.one;
            beast.Init(beasts[i]);
            spawnedSlots.Add(beast);
        }

    }


    void SpawnPages(int count)
    {
        // One page for every full 8 beasts plus one, e.g. 7 beasts give 1 page, 8 give 2 and 0
        // give 1.
        int pageCount = (count / 8) + 1;

        if (pagePrefab == null)
            return;

        for (int i = 0; i < pageCount; i++)
        {
            UIPageHandler page = Instantiate(pagePrefab);
            page.transform.SetParent(maskParent, false);
            page.transform.localScale = Vector3.one;
            page.name = "Page " + (i + 1);
            pages.Add(page);
        }

        pageAnimator.IncreaseWidth(pageCount);
    }

    void Clear()
    {
        for (int i = 0; i < spawnedSlots.Count; i++)
        {
            Destroy(spawnedSlots[i].gameObject);
        }

        for (int i = 0; i < pages.Count; i++)
        {
            Destroy(pages[i].gameObject);
        }

        spawnedSlots.Clear();

        pages.Clear();

        // Resetting the counter makes the next build start again on the first page.
        pageCounter = 0;
    }

    #endregion
}
