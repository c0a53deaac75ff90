/*
 * When an object tagged "Player" enters this trigger, it is moved to pointToMainMenu.
 */
using UnityEngine;

public class TriggerToMainMenu : MonoBehaviour
{
    public Transform pointToMainMenu;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            other.transform.position = pointToMainMenu.position;
        }
    }
}
