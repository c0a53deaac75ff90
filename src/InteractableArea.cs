/*
 * Marks a trigger zone the player can use. When a collider tagged InteractiveCollider enters, the
 * Player is told which area it is in and the press-B prompt shows. While it stays and the player
 * can interact, the area's action runs and the marker faces the player's direction. On exit, the
 * area resets to NONE, the prompt hides and open popups and panels close. Subclasses change
 * behavior by overriding the three action hooks.
 */
using UnityEngine;

public class InteractableArea : MonoBehaviour
{

    public InteractableAreas area;

    /// <summary>
    /// Found from the collider's parents on first contact and then kept, so later contacts reuse
    /// it.
    /// </summary>
    private Player player;
	private bool playerIsInTheArea;
    

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "InteractiveCollider")
        {
            if (player == null)
            {
                player = other.GetComponentInParent<Player>();
            }

            if (player != null)
            {
                player.IsInInteractableArea = area;
                OnEnterAction();

                player.PlayerAnimator.PressB(true);
            }
        }
    }

    protected virtual void OnTriggerStay2D(Collider2D other)
    {
        if (other.tag == "InteractiveCollider")
        {
            // On the first stay call that finds the player, only caching happens; because of the
            // else, the action and marker update wait for the next call.
            if (player == null)
            {
                player = other.GetComponentInParent<Player>();
            }
            else if (player != null)
            {
                // Runs once per stay call while CanInteract is true, and PlayerInteracted is
                // called only after the action.
                if (player.CanInteract)
                {
                    OnStayAction();
                    player.PlayerInteracted();
                }

                ChangeMarkerSide(player);
            }
        }
    }

    protected virtual void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "InteractiveCollider")
        {
            if (player == null)
            {
                player = other.GetComponentInParent<Player>();
            }

            if (player != null)
            {
                player.IsInInteractableArea = InteractableAreas.NONE;
                player.PlayerAnimator.PressB(false);

                OnExitAction();
            }
        }
    }

    protected virtual void OnEnterAction()
    {
    }

    /// <summary>
    /// The default exit closes the current popup and panel; an override that does not call base
    /// leaves them open.
    /// </summary>
    protected virtual void OnExitAction()
    {
		PrefabMonoSingleton<PopUpManager>.Instance.ClosePopUp();
		PrefabMonoSingleton<PanelManager>.Instance.ClosePanel();
    }

    protected virtual void OnStayAction()
    {
        // Chooses the scene from the area; area values with no case, including NONE, do nothing.
        switch (area)
        {
            case InteractableAreas.SLAUGHTERHOUSE:
                LoadingManager.LoadScene(SceneName.SlaughterHouse);
                break;

            case InteractableAreas.BATTLELAB: 
                LoadingManager.LoadScene(SceneName.Battlelab);
                break;

            case InteractableAreas.WEAPONS_ROOM:
                LoadingManager.LoadScene(SceneName.WeaponsRoom);
                break; 

            case InteractableAreas.MAIN_MENU: 
                LoadingManager.LoadScene(SceneName.MainMenu);
                break;

            case InteractableAreas.CHICKEN_SHOP: 
                LoadingManager.LoadScene(SceneName.WeaponShop);
                break;

			case InteractableAreas.CHICKEN_SHOP_TUTORIAL:
                // Tutorial progress is saved before the scene load starts.
                TutorialDataLoader.TutorialPartOneCompleted();
                LoadingManager.LoadScene(SceneName.TutorialPart2);
                break;
        }
    }

    /// <summary>
    /// Flips the prompt's parent horizontally: x is -1 when the player's direction equals
    /// Vector3.left, otherwise 1. The y and z values are kept.
    /// </summary>
    private void ChangeMarkerSide(Player player)
    {
        Vector3 tempScale = player.PlayerAnimator.pressBAnimator.transform.parent.localScale;

        if (player.Direction == Vector3.left)
        {
            tempScale.x = -1;
        }
        else
        {
            tempScale.x = 1;
        }

        player.PlayerAnimator.pressBAnimator.transform.parent.localScale = tempScale;
    }
}
