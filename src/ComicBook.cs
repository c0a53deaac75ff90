/*
 * Handles the comic book pickup. The spawner places it with DropComic, and the player interacting
 * with it starts a throw. Update then flies it to dropPoint, sets it on fire and tells the wizard.
 * TurnFireOff later hides it and puts it back under its first parent. comicIsDropped marks it as
 * out in the scene, so the spawner drops only one at a time.
 */
using System.Collections;
using UnityEngine;

public class ComicBook : InteractableArea
{
    private const string Spawn = "Spawn";
    private const string Idle = "Idle";
    private const string OnFire = "On Fire";
    private const string Throw = "Throw";

    public Transform dropPoint;
    public float speed = 20.0f;
    public float dropRadius = 1.0f;
    public bool comicIsDropped;
    public CaptainWizard wizard;

    private bool throwComic;
    private Animator animator;
    private Collider2D myCollider;
    private Transform parentTransform;

    private void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        myCollider = GetComponent<Collider2D>();
        // The first parent is saved so PutFireOut can reattach the book after the throw detaches
        // it.
        parentTransform = transform.parent;
    }

    private void Update()
    {
        if (throwComic)
        {
            var distance = AIHelper.GetDistance(transform.position, dropPoint.position);
            if (distance > 0.1f)
            {
                AIHelper.MoveTowards(transform, dropPoint.position, Time.deltaTime, speed);
            }
            else
            {
                // Clearing the flag first makes the landing call ComicOnFire once.
                throwComic = false;
                animator.Play(OnFire);
                wizard.ComicOnFire();
            }
        }
    }

    public void DropComic(Vector3 position)
    {
        transform.position = position;
        comicIsDropped = true;
        gameObject.SetActive(true);
        if (myCollider != null)
        {
            myCollider.enabled = true;
        }
    }

    public void TurnFireOff()
    {
        animator.Play(Idle);
        StartCoroutine(PutFireOut());
    }

    protected override void OnStayAction()
    {
        ThrowComic();
    }

    private void ThrowComic()
    {
        animator.Play(Throw);
        throwComic = true;
        // The book is detached so it flies in world space, free of whatever it was attached to.
        transform.SetParent(null);
    }

    private void ChangeMarkerSide(Player player)
    {
        var parentScale = player.PlayerAnimator.pressBAnimator.transform.parent.localScale;
        if (player.Direction == Vector3.left)
        {
            parentScale.x = -1;
        }
        else
        {
            parentScale.x = 1;
        }

        player.PlayerAnimator.pressBAnimator.transform.parent.localScale = parentScale;
    }

    private IEnumerator PutFireOut()
    {
        // The one-second wait lets the idle animation show before the book is hidden.
        yield return new WaitForSeconds(1);
        comicIsDropped = false;
        gameObject.SetActive(false);
        if (myCollider != null)
        {
            myCollider.enabled = false;
        }
        transform.SetParent(parentTransform);
    }
}
