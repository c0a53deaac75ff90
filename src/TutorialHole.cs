using UnityEngine;

/// <summary>
/// Drives a tutorial overlay through its RawImage material. It finds a named target, sets the
/// material's aspect and radius once, and each frame writes the target's position divided by screen
/// size into _Pos. It also writes _Pos2 when IsDefault is set.
/// </summary>
public class TutorialHole : MonoBehaviour
{
	public string TargetName;
	public float Radius = 0.292f;
	public bool IsDefault = true;
    protected Material mat;
    protected GameObject Target;
    protected UnityEngine.UI.RawImage image;

	void Awake()
	{
		SetTarget();
	}

	protected virtual void Update()
	{
        // If SetTarget found nothing, nothing updates until a later SetTarget call succeeds.
        if (Target == null)
        {
            return;
        }

		// The target position is treated as screen pixels: (960, 540) on a 1920x1080 screen
		// becomes (0.5, 0.5).
		Vector2 pointWC = new Vector2(Target.transform.position.x / Screen.width, Target.transform.position.y / Screen.height);
		mat.SetVector("_Pos", pointWC);
		if (IsDefault)
		{
			mat.SetVector("_Pos2", pointWC);
		}
	}

	public void Activate()
	{
		image.enabled = true;
	}

    public void DeActivate()
    {
        image.enabled = false;
    }

    public void SetTarget()
    {
        Target = GameObject.Find(TargetName);
        if (Target == null)
        {
            return;
        }
        CancelInvoke();

        image = GetComponent<UnityEngine.UI.RawImage>();
        mat = image.material;
        // The aspect is computed only here, for example 1920/1080 ≈ 1.78, so a later resolution
        // change is not picked up.
        mat.SetFloat("_Aspect", ((float)Screen.width / (float)Screen.height));
        mat.SetFloat("_Radius", Radius);
    }
}
