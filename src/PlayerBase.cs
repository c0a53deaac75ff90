using UnityEngine;

/// <summary>
/// Base of the player's forms (OBROTRA, the beast, the giant cock, Asmund): faces by an input
/// direction, and can be taken off the screen and put back where it was.
/// </summary>
public class PlayerBase : CharacterEntity
{
    /// <summary>
    /// A point outside every play area.
    /// </summary>
    private static readonly Vector3 offscreenPosition = new Vector3(-1000f, -1000f, 0f);

    private Vector3 onscreenPosition;
    private bool isOffscreen;

    /// <summary>
    /// Faces right for a positive direction and left for a negative one; zero keeps the facing.
    /// </summary>
    public override void CheckForFlip(float direction)
    {
        if (direction > 0 && this.direction == Vector3.left)
        {
            Flip();
        }
        else if (direction < 0 && this.direction == Vector3.right)
        {
            Flip();
        }
    }

    /// <summary>
    /// A form stops only when the pause takes in the player; its animations play on, as a special
    /// weapon's throw or a transformation does while the rest of the game is frozen.
    /// </summary>
    protected override void GameIsPaused(bool paused, bool playerIsPaused)
    {
        isPaused = paused && playerIsPaused;
    }

    /// <summary>
    /// Moves the form off the screen, remembering where it stood.
    /// </summary>
    public void PlaceOffscreen()
    {
        if (!isOffscreen)
        {
            onscreenPosition = transform.position;
            isOffscreen = true;
        }

        transform.position = offscreenPosition;
    }

    /// <summary>
    /// Brings the form back where it stood, unless it was placed somewhere else meanwhile.
    /// </summary>
    public void PlaceOnscreen()
    {
        if (isOffscreen && transform.position == offscreenPosition)
        {
            transform.position = onscreenPosition;
        }

        isOffscreen = false;
    }
}
