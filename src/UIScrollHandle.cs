/*
 * Keeps backSide's image at this object's world position by copying it every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIScrollHandle : MonoBehaviour
{
    public Image backSide;

    private void Update()
    {
        backSide.transform.position = transform.position;
    }
}
