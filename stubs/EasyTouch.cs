// Stand-in for the EasyTouch input library: the static touch events, raised by the host's
// `touch FINGER down|up` command.
public class Gesture
{
	public int fingerIndex;
}

public class EasyTouch
{
	public delegate void TouchStartHandler(Gesture gesture);
	public delegate void TouchUpHandler(Gesture gesture);
	public static event TouchStartHandler On_TouchStart;
	public static event TouchUpHandler On_TouchUp;

	public static void Touch(int finger, bool down)
	{
		var gesture = new Gesture { fingerIndex = finger };
		if (down) On_TouchStart?.Invoke(gesture);
		else On_TouchUp?.Invoke(gesture);
	}
}
