/*
 * Event object that carries, in a public field, the Player given at construction.
 */
using UnityEngine;


public class E_PlayerDied : BaseEvent
{

    public Player player;

    public E_PlayerDied( Player player)
    {
        this.player = player;   
    }
 
}
