// Stand-in for the NGUI user-interface library: labels, 2D sprites, button colours and buttons
// whose onClick list runs when NGUI's camera (here, the host's click) sends OnClick.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
}

public class UI2DSprite : MonoBehaviour
{
	public Sprite sprite2D;
}

public class UIButtonColor : MonoBehaviour
{
	public Color defaultColor = Color.white, pressed = Color.white, hover = Color.white;
}

/// <summary>A call of a parameterless method, by name, on a script.</summary>
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute() => Engine.Send(target, methodName);
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		foreach (EventDelegate d in new List<EventDelegate>(onClick)) d.Execute();
	}
}
