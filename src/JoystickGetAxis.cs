/*
 * Publishes movement input through two static fields that any script can read; Update overwrites
 * both every frame from the Horizontal and Vertical input axes. Update1 instead maps the
 * JoystickCircle's angle and force onto one axis at a time.
 */
using UnityEngine;

public class JoystickGetAxis : MonoBehaviour {

    public static float horizontal = 0;
    public static float vertical;

    JoystickCircle joystickCircle;
    // Use this for initialication
    void Start () {
        // Static fields keep their values across scene loads, so they are zeroed here.
        horizontal = 0.0f;
        vertical = 0.0f;
        joystickCircle = GetComponent<JoystickCircle>();
	}

    // Update is called once per frame
    void Update()
    {
        vertical = Input.GetAxis("Vertical");
        horizontal = Input.GetAxis("Horizontal");
    }

    void Update1 () {

        // Converts radians to degrees: an angle of π/2 becomes 90, which falls in the 45–135 band
        // and sets horizontal to the force.
        float angle = joystickCircle.outputAngleRad * (180 / Mathf.PI);
        float force = joystickCircle.outputForce;

        // Only force above 0.8 counts; exactly ±45, ±135 or 180 degrees match no band and reset
        // both axes to zero.
        if (angle > -45 && angle < 45 && force > 0.8f)
            vertical = (force);
        else if ((angle < -135 && angle > -180 && force > 0.8f) || (angle > 135 && angle < 180 && force > 0.8f))
            vertical = -(force);
        else if (angle > 45 && angle < 135 && force > 0.8f)
            horizontal = (force);
        else if (angle > -135 && angle < -45 && force > 0.8f)
            horizontal = -(force);
        else
        {
            vertical = 0.0f;
            horizontal = 0.0f;
        }

        Debug.Log("Horizontal " + horizontal);
        Debug.Log("vertical " + vertical);
    }
	
}
