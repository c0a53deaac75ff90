/*
 * Holds a position, scale and rotation set only through constructors. Omitted values stay
 * Vector3.zero, including rotation from the two-argument constructor.
 */
using UnityEngine;

public class UIPoint
{
	Vector3 position;
	Vector3 scale;
	Vector3 rotation;

	public UIPoint(){}

	public UIPoint(Vector3 pos, Vector3 sca){
		position = pos;
		scale = sca;
	}
	public UIPoint(Vector3 pos, Vector3 sca, Vector3 rot){
		position = pos;
		scale = sca;
		rotation = rot;
	}
	public Vector3 Position{
		get{ return position; }
	}
	public Vector3 Scale{
		get{ return scale; }
	}
	public Vector3 Rotation{
		get{ return rotation; }
	}
}
