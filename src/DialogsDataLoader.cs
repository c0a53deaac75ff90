/*
 * Looks up a dialog by id in the DialogList resource and returns a copy of the first match, or
 * null when no entry has that id.
 */
using UnityEngine;

/// <summary>
/// Loads dialogues from the scriptable object lists
/// </summary>
public class DialogsDataLoader
{
    private const string dialogsDataPath = "Dialogs/DialogList";

    public static DialogItem LoadDialog(string id)
    {
        var dialogsList = Resources.Load<DialogList>(dialogsDataPath);
        DialogItem data = null;
        foreach(var dialogData in dialogsList.list)
        {
            if(dialogData.id == id)
            {
                data = Object.Instantiate(dialogData);
                break;
            }
        }
        return data;
    }
}
