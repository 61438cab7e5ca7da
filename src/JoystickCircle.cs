using UnityEngine;

/// <summary>
/// The on-screen joystick's output: its angle in radians and how far it is pushed.
/// </summary>
public class JoystickCircle : MonoBehaviour {

	public float outputAngleRad;
	public float outputForce;
}
