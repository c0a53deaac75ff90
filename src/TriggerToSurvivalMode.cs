/*
 * When an object tagged "Player" enters this trigger, it is moved to pointToSurvival.
 */
using UnityEngine;

public class TriggerToSurvivalMode : MonoBehaviour
{
    public Transform pointToSurvival;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.CompareTag("Player"))
        {
            other.transform.position = pointToSurvival.position;
        }
    }
}
