/*
 * Dialog assets group lines under an id; each line records speaker, side, text, face and an audio
 * setting, and a list asset holds the groups.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DialogItem : ScriptableObject
{
    public string id;
    public List<DialogData> dialogs;

	public DialogItem () {
        dialogs = new List<DialogData>();
	}
}


[System.Serializable]
public class DialogData
{
    public bool leftSide;
    public string characterName;
    public string text;
    public Sprite face;
    public AudioPrefab audioPrefab;

    public DialogData()
    {
        audioPrefab = new AudioPrefab();
    }
}

[System.Serializable]
public class DialogList : ScriptableObject
{
    public List<DialogItem> list = new List<DialogItem>();
}
