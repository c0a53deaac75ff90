using UnityEngine;

/// <summary>
/// A barrel dropped in the wizard's frost. The one on fire warms the player standing by it: the
/// screen's frost winds back while the player stays, and creeps on again when the player leaves
/// or the fire moves to another barrel.
/// </summary>
public class WizardBarrel : MonoBehaviour
{
    private const string Fire = "Fire";
    private const string Idle = "Idle";

    private Animator animator;
    private CaptainWizard wizard;
    private bool onFire;
    private bool playerIsNear;

    private void Awake()
    {
        animator = GetComponent<Animator>();
    }

    public void Init(bool active, CaptainWizard Wizard)
    {
        wizard = Wizard;
        gameObject.SetActive(true);
        SwitchState(active);
    }

    public void SwitchState(bool active)
    {
        bool wasWarming = onFire && playerIsNear;
        onFire = active;
        animator.Play(onFire ? Fire : Idle);

        if (onFire && playerIsNear)
        {
            wizard.frostState.CameraFreeze.Defrost();
        }
        else if (wasWarming)
        {
            wizard.frostState.CameraFreeze.Frost();
        }
    }

    public void Disable()
    {
        onFire = false;
        playerIsNear = false;
        gameObject.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            playerIsNear = true;
            if (onFire)
            {
                wizard.frostState.CameraFreeze.Defrost();
            }
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            playerIsNear = false;
            if (onFire)
            {
                wizard.frostState.CameraFreeze.Frost();
            }
        }
    }
}
