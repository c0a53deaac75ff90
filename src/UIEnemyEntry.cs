/*
 * Shows one selected enemy as a name and an "x N" count, such as "x 3". Decrease asks BattleLab to
 * remove an enemy by the name stored in UpdateEntry, which must run first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIEnemyEntry : MonoBehaviour {

    public Text nameText;
    public Text countText;
    private string _name;

    public string EnemyName { get { return _name; } }

    public void UpdateEntry(string Name, int count)
    {
        _name = Name;

        nameText.text = Name;
        countText.text = "x " + count.ToString();
    }

    public void UpdateCount(int count)
    {
        countText.text = "x " + count.ToString();
    }

    public void Decrease()
    {
        BattleLab.Instance.Remove(_name);
    }
}
