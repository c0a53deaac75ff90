/*
 * Builds a paged grid of every weapon for the collection view and rebuilds it when a filter is
 * applied. On enable it fetches all weapon ids, creates one page per eight weapons and places a
 * slot for each weapon on the right page. It also shows the filter bar and subscribes to filter
 * events; on disable it reverses all of that and destroys the pages. SpawnPages, SpawnWeapons and
 * Clear share the page list and pageCounter, so the pages must exist and pageCounter must be 0
 * before weapons are spawned.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponCollection : MonoBehaviour
{
    const int pageCount = 8;
    public UIWeaponCollectionSlot slotPrefab;
    public UIPageHandler pagePrefab;
    public Transform maskParent;
    public PageAnimator pageAnimator;

    private int pageCounter;
    /// <summary>
    /// Pages are kept in creation order, and SpawnWeapons indexes into this list with pageCounter.
    /// </summary>
    private List<UIPageHandler> pages = new List<UIPageHandler>();

    private void OnEnable()
    {
        List<string> allWeapons = WeaponDataLoader.GetAllWeapons();
        SpawnPages(allWeapons.Count);
        SpawnWeapons(allWeapons);
        MonoSingleton<UIWeaponFilter>.Instance.ActivateFilterBar(true);
        UIFilterButton.Event_FilterApplied += WeaponSelection_Event_FilterApplied;
    }

    private void OnDisable()
    {
        MonoSingleton<UIWeaponFilter>.Instance.ActivateFilterBar(false);
        UIFilterButton.Event_FilterApplied -= WeaponSelection_Event_FilterApplied;
        Clear();
    }

    private void SpawnWeapons(List<string> weapons)
    {
        if (weapons != null && weapons.Count > 0)
        {
            for (int i = 0; i < weapons.Count; i++)
            {
                // Moves to the next page every eight slots: indices 0 to 7 go on page 0, and 8 to
                // 15 on page 1.
                if (i > 0 && (i % 8) == 0)
                {
                    pageCounter++;
                }

                // Slots are parented to a page, so destroying the page in Clear removes them too.
                UIWeaponCollectionSlot weapon = Instantiate(slotPrefab) as UIWeaponCollectionSlot;
                weapon.name = weapons[i] + "Slot";
                weapon.transform.SetParent(pages[pageCounter].transform);
                weapon.transform.localScale = Vector3.one;

                // The second argument is always true in this class.
                weapon.Init(weapons[i], true);
            }
        }
    }

    private void SpawnPages(int count)
    {
        // Rounds up so that a partial page is still created: 17 weapons give ceil(2.125) = 3
        // pages, 16 give 2, and 0 give none.
        int pageCount = Mathf.CeilToInt(count / 8f);

        for (int i = 0; i < pageCount; i++)
        {
            UIPageHandler page = Instantiate(pagePrefab) as UIPageHandler;
            page.transform.SetParent(maskParent, false);
            page.transform.localScale = Vector3.one;
            page.name = "Page " + (i + 1);

            pages.Add(page);
        }

        // Tells the animator how many pages wide the scroll area has to be.
        pageAnimator.IncreaseWidth(pageCount);
    }

    private void Clear()
    {
        // Only the pages are destroyed explicitly; the slot objects go with them as children.
        for (int i = 0; i < pages.Count; i++)
        {
            Destroy(pages[i].gameObject);
        }

        pages.Clear();
        // Resetting the counter makes the next SpawnWeapons start on the first page.
        pageCounter = 0;
    }

    private void WeaponSelection_Event_FilterApplied(UIWeaponFilter.Filters filter)
    {
        // The old pages are cleared before the filtered list is fetched and laid out.
        Clear();
        List<string> filteredWeapons = new List<string>();
        switch (filter)
        {
            case UIWeaponFilter.Filters.COMMON:
                filteredWeapons = WeaponDataLoader.GetWeaponsBasedOnWeaponRarety(Rarety.COMMON);
                break;

            case UIWeaponFilter.Filters.RARE:
                filteredWeapons = WeaponDataLoader.GetWeaponsBasedOnWeaponRarety(Rarety.RARE);
                break;

            case UIWeaponFilter.Filters.LEGENDARY:
                filteredWeapons = WeaponDataLoader.GetWeaponsBasedOnWeaponRarety(Rarety.LEGENDARY);
                break;

            case UIWeaponFilter.Filters.FISTS:
                filteredWeapons = WeaponDataLoader.GetWeaponsBasedOnWeaponType(WeaponType.FIST);
                break;

            case UIWeaponFilter.Filters.MEDIUM:
                filteredWeapons = WeaponDataLoader.GetWeaponsBasedOnWeaponType(WeaponType.MEDIUM);
                break;

            case UIWeaponFilter.Filters.SHORT:
                filteredWeapons = WeaponDataLoader.GetWeaponsBasedOnWeaponType(WeaponType.SHORT);
                break;

            case UIWeaponFilter.Filters.LONG:
                filteredWeapons = WeaponDataLoader.GetWeaponsBasedOnWeaponType(WeaponType.LONG);
                break;

            case UIWeaponFilter.Filters.THROW:
                filteredWeapons = WeaponDataLoader.GetWeaponsBasedOnWeaponType(WeaponType.THROWABLE);
                break;

            // The favourite filter shows the full weapon list in this view.
            case UIWeaponFilter.Filters.FAVOURITE:
                filteredWeapons = WeaponDataLoader.GetAllWeapons();
                break;
        }

        // The animator's rect is reset before the new pages add their width again.
        pageAnimator.ResetRect();
        SpawnPages(filteredWeapons.Count);
        SpawnWeapons(filteredWeapons);
    }
}
