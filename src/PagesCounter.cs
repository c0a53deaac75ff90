/*
 * Holds the 1-based current page and the total for a paged view, and shows them as text such as
 * 2/5. IncreasePage and DecreasePage don't check bounds, so callers compare CurrentPage with
 * FirstPage and LastPage before calling them.
 */
using UnityEngine;
using UnityEngine.UI;

public class PagesCounter : MonoBehaviour
{

    public Text pageCounter;

    private int currentPage = 1;

    private int totalPages;

    #region Public API

    public void Init(int TotalPages)
    {
        currentPage = 1;
        totalPages = TotalPages;
        UpdateUI();
    }

    #endregion

    #region Properties

    public int CurrentPage
    {
        get
        {
            return currentPage;
        }
    }

    /// <summary>
    /// This is the last page from which a forward move is still allowed, one below the total.
    /// </summary>
    public int LastPage
    {
        get
        {
            return TotalPages - 1;
        }
    }

    public int FirstPage
    {
        get
        {
            return 1;
        }
    }

    public int TotalPages
    {
        get
        {
            return totalPages;
        }
    }

    #endregion

    #region Private API
    public void IncreasePage()
    {
        currentPage++;
        UpdateUI();
    }

    public void DecreasePage()
    {
        currentPage--;
        UpdateUI();
    }

    void UpdateUI()
    {
        pageCounter.text = currentPage + "/" + totalPages;
    }
    #endregion
}
