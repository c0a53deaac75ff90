/*
 * Fills a chat header with a speaker's name and head sprite, and ActivateUI shows or hides its
 * whole object.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIHeadChatText: MonoBehaviour 
{
    public Text Name;

    public Image headImage;

	public void UpdateChatUI(string nameText, Sprite bossHead)
	{
        Name.text = nameText;
        headImage.sprite = bossHead;
    }
    
    public void ActivateUI(bool activate)
    {
        gameObject.SetActive(activate);
    }
}
