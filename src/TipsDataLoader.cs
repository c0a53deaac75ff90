using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading screen tips, one a line of the text asset Tips/TipsList, read on first use.
/// </summary>
public class TipsDataLoader
{
    private const string tipsDataPath = "Tips/TipsList";

    private static List<string> tipList;

    public static List<string> TipList
    {
        get
        {
            if (tipList == null)
            {
                tipList = new List<string>();
                TextAsset tips = Resources.Load<TextAsset>(tipsDataPath);
                foreach (string line in tips.text.Split('\n'))
                {
                    if (line.Trim().Length > 0)
                    {
                        tipList.Add(line.Trim());
                    }
                }
            }
            return tipList;
        }
    }
}
