using UnityEngine;

/// <summary>
/// Moves only the second hole, _Pos2, to the target's position divided by screen size each frame.
/// </summary>
public class TutorialHoleNumber2 : TutorialHole
{
	protected override void Update ()
	{
        if (Target == null)
        {
            return;
        }

		Vector2 Point2WC = new Vector2(Target.transform.position.x / Screen.width, Target.transform.position.y / Screen.height);
		mat.SetVector("_Pos2", Point2WC);
	}
}
