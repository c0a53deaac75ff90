/*
 * Loads UI panels by name from Resources and keeps one live instance, which the next load or close
 * destroys. It also keeps a trail of panel names for back navigation, each with the ID it was
 * first opened with. LoadPreviousPanel drops the current name from that trail and reopens the
 * entry Last() returns. When only one name is left, it closes the panel instead.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PanelManager : PrefabMonoSingleton<PanelManager>
{
    const string panelsPath = "Prefabs/UI/Panels/";
    /// <summary>
    /// Static, so other code can ask whether a panel is up without the instance. It is set on each
    /// successful load and cleared only by the parameterless ClosePanel.
    /// </summary>
    public static bool isPanelOn { get; private set; }

    Panel lastPanel;
    string currentPanel;

    Dictionary<string, string> tracePanels = new Dictionary<string, string>();

    public void LoadPanel(string selectedPanel, string panelID = "")
    {
        if (lastPanel != null)
        {
            Destroy(lastPanel.gameObject);
        }

        Panel panel = LoadPanelFromResources(selectedPanel);

        if (panel != null)
        {
            isPanelOn = true;
            panel.Open(panelID);
            currentPanel = selectedPanel;

            // A name already in the trail keeps its first ID. This also stops Dictionary.Add from
            // throwing on a duplicate key when LoadPreviousPanel reopens that name.
            if(!tracePanels.ContainsKey(selectedPanel))
            {
                tracePanels.Add(selectedPanel,panelID);
            }
        }
    }

    public void ClosePanel()
    {
        if (lastPanel != null)
        {
            Destroy(lastPanel.gameObject);
        }

        lastPanel = null;
        isPanelOn = false;
    }

    public void LoadPreviousPanel()
    {
        // With one name left there is nothing to go back to, so the panel is destroyed and the
        // back button is hidden.
        if (tracePanels.Count == 1)
        {
            var lastElement = tracePanels.Last();
            ClosePanel(lastElement.Key);

            if(tracePanels.ContainsKey(currentPanel))
            {
                tracePanels.Remove(currentPanel);
            }
            
            MonoSingleton<PanelBackButton>.Instance.DeactivateButton();
        }
        else if(tracePanels.Count > 1)
        {

            if(tracePanels.ContainsKey(currentPanel))
            {
                tracePanels.Remove(currentPanel);
                tracePanels = new Dictionary<string, string>(tracePanels);
            }

            var lastElement = tracePanels.Last();
            // LoadPanel destroys the current instance itself. The reopened name is already in the
            // trail, so it is not added again.
            LoadPanel(lastElement.Key, lastElement.Value);

        }
    }

    Panel LoadPanelFromResources(string selectedPanel)
    {
        Debug.Log(panelsPath + selectedPanel);
        Panel panelPart = Resources.Load<Panel>(panelsPath + selectedPanel);
        Panel panel = null;
        if (panelPart != null)
        {
            // lastPanel takes the new instance so that the next LoadPanel or ClosePanel destroys
            // it.
            panel = Instantiate(panelPart);
            panel.Init(transform);
            lastPanel = panel;
        }
        else
        {
            Debug.Log(selectedPanel + " could not be loaded");

        }
        return panel;
    }

    /// <summary>
    /// Destroys the current instance only when the given name is in the trail. The name itself
    /// stays in the trail.
    /// </summary>
    public void ClosePanel(string id)
    {

        foreach(KeyValuePair<string,string> pair in tracePanels)
        {
            if(pair.Key == id)
            {
                if (lastPanel != null)
                    Destroy(lastPanel.gameObject);
                break;
            }
        }
    }


}
