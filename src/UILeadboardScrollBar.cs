/*
 * Shows a leaderboard scrollbar with a chicken head. ChangeHead picks the max sprite only at a
 * value of exactly 1, the end of a Scrollbar's 0 to 1 range; ActivateScrollBar reveals the handle
 * and enables dragging.
 */
using UnityEngine;
using UnityEngine.UI;
public class UILeadboardScrollBar : MonoBehaviour
{
    public Scrollbar scrollbar;

    public Image handle;
    public Image backSideOfHandle;

    public Image chickenHead;

    public Sprite chickenMax;
    public Sprite chickenNormal;

    public void ChangeHead(float value)
    {
        if (value == 1)
        {
            chickenHead.sprite = chickenMax;
        }
        else
        {
            chickenHead.sprite = chickenNormal;
        }
    }
    public void ActivateScrollBar()
    {
        handle.enabled = true;
        backSideOfHandle.enabled = true;
        scrollbar.interactable = true;
    }

}
