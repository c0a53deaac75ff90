/*
 * Plays a scripted conversation loaded by id, one line per tap, showing the speaker's side,
 * portrait and text. StartDialog shows the first line, and each Next shows the following one.
 * After the last line, Next raises Event_DialogWithIdCompleted with the id and hides the chat.
 * After each tap the button image stays hidden until Update has counted past rate seconds, which
 * throttles tapping.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class UIDialogs : PrefabMonoSingleton<UIDialogs>
{
    public UIHeadChatText leftSide;
    public UIHeadChatText rightSide;

    public Text dialogL;
    public Text dialogR;

    public Image buttonImage;
    public GameObject dialogBackground;

    /// <summary>
    /// True while the tap cooldown runs, despite its name; Next ignores taps while it is set, and
    /// Update clears it once the timer exceeds rate.
    /// </summary>
    public bool canBeTapped = false;

    public float timer = 0f;

    public DialogItem conversation;
    public string id;

    public bool initialized;

    public float rate = 0.2f;

	/// <summary>
	/// Index of the next line to show; StartDialog resets it and each shown line advances it.
	/// </summary>
	public int index = 1;

	public delegate void DialogWithIdCompletedDelegate(string id);
	public static event DialogWithIdCompletedDelegate Event_DialogWithIdCompleted;

    void Update()
    {
        if (canBeTapped)
        {
            timer += Time.deltaTime;
            if (timer > rate)
            {
                buttonImage.enabled = true;
                canBeTapped = false;
                timer = 0f;
            }
        }
    }

    public void Init()
    {
        if (!initialized)
        {
            // Hides the object, both sides and the background only on the first call; StartDialog
            // reactivates the object right after.
            gameObject.SetActive(false);

            leftSide.ActivateUI(false);
            rightSide.ActivateUI(false);

            dialogBackground.SetActive(false);

            initialized = true;
        }
    }

    public void StartDialog(string ChatID)
    {
        Init();

        gameObject.SetActive(true);

        buttonImage.enabled = true;

        index = 0;

        id = ChatID;

        conversation = DialogsDataLoader.LoadDialog(id);

        DialogData dialog = conversation.dialogs[index++];

        if (dialog != null)
        {
            UpdateChat(dialog);
        }
    }

public void Next()
	{
		if (!canBeTapped)
		{
			buttonImage.enabled = false;			
			// With three lines, index is 3 after the third is shown, so the next tap ends the
			// dialog. The button image then stays disabled because canBeTapped is not set.
			if (index == conversation.dialogs.Count)
			{
				
				if (Event_DialogWithIdCompleted != null)
				{
					Event_DialogWithIdCompleted(id);
				}
				
				leftSide.ActivateUI(false);
				
				rightSide.ActivateUI(false);
				
				dialogBackground.SetActive(false);
				
				SoundManager.Instance.StopFXSound();
				return;
			}

			canBeTapped = true;

			DialogData data = conversation.dialogs[index++];

			UpdateChat(data);
		}
	}

    void UpdateChat(DialogData data)
    {
        dialogBackground.SetActive(true);

        leftSide.ActivateUI(data.leftSide);
        rightSide.ActivateUI(!data.leftSide);

        // Both text fields get the same string; only the speaking side's field is enabled below.
        dialogL.text = dialogR.text = data.text;

        if (data.leftSide)
        {
            dialogL.enabled = true;
            dialogR.enabled = false;
            leftSide.UpdateChatUI(data.characterName, data.face);
        }
        else
        {
            dialogL.enabled = false;
            dialogR.enabled = true;
            rightSide.UpdateChatUI(data.characterName, data.face);
        }

        // The sound plays only when the line's clip is set and a SoundManager exists.
        if (data.audioPrefab.clip != null && SoundManager.Instance != null)
            SoundManager.Instance.PlayFXSound(data.audioPrefab, true);
    }
}
