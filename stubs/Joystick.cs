// Stand-in for the on-screen stick and button scripts (Joystick, JoystickR, Joypad of a touch-controls asset);
// written from their callers. A test sets them as a touch would: stick.Position = new Vector2(0f, 1f);
// pad.onDown = true while held; pad.onClicked = true for a click, which lasts one frame (cleared in LateUpdate).
using UnityEngine;

public class Joystick : MonoBehaviour
{
	public Vector2 Position;
}

public class JoystickR : MonoBehaviour
{
	public Vector2 Position;
}

public class Joypad : MonoBehaviour
{
	public bool onClicked;
	public bool onDown;

	void LateUpdate() { onClicked = false; }
}
