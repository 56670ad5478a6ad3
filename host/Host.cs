// The engine's part at run time: starts the game, turns typed commands into clicks, touches, keys
// and contacts, runs the frames and prints the screen as text. Tests call the same functions.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Host
{
	/// <summary>
	/// Each accepted command is followed by this much play; at Engine.step of 1/60 s that is 30
	/// frames.
	/// </summary>
	public const float commandSeconds = 0.5f;

	public static void Start(string prefsFile)
	{
		// Invariant culture makes the number parsing in hit and wait, and the number text in
		// Screen and Look, use a dot as the decimal separator whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// The scene builders must be registered before Engine.Start, which builds scene 0 from
		// that list.
		Scenes.Register();
		Engine.Start(prefsFile);
	}

	public static void Run(float seconds)
	{
		// Seconds become whole frames by rounding: 0.5 s gives 30 frames, 0.01 s gives 0.6 and so
		// 1 frame, 0.005 s gives 0.3 and so none; a quit stops the loop early.
		int frames = Mathf.RoundToInt(seconds / Engine.step);
		for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
	}

	/// <summary>Does one command and 0.5 s of frames; returns why it could not, if so, and the screen.</summary>
	public static string Command(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// look only reads the world sprites: it runs no frames and leaves the shown list for the
		// next Screen.
		if (words is ["look"]) return Look();
		string error = Do(words);
		// A rejected command runs no frames; wait runs its own seconds and then these 0.5 s as
		// well.
		if (error == null) Run(commandSeconds);
		return (error == null ? "" : error + "\n") + Screen();
	}

	static string Do(string[] w)
	{
		string command = w.Length > 0 ? w[0] : "";
		// A target is looked up only when there are exactly two words, so a name with spaces gives
		// no target and the error repeats every word after the command; a slash path as printed by
		// Screen finds a child.
		GameObject target = w.Length == 2 ? GameObject.Find(w[1]) : null;
		GameObject ball = GameObject.FindGameObjectWithTag(StaticValues.ball);
		switch (command)
		{
			case "click":
				if (target == null) return "cannot click: no active object named " + string.Join(" ", w.Skip(1));
				// Clickable means an enabled 3D Collider, the same test Screen uses for its
				// clickable list.
				if (target.collider == null || !target.collider.enabled) return "cannot click " + w[1] + ": not clickable";
				Engine.SendMessage(target, "OnClick");
				return null;
			case "touch":
				if (w.Length != 3 || !int.TryParse(w[1], out int finger) || (w[2] != "down" && w[2] != "up")) return "usage: touch FINGER down|up";
				EasyTouch.Touch(finger, w[2] == "down");
				return null;
			case "key":
				if (w.Length != 2 || w[1] != "escape") return "usage: key escape";
				Engine.PressEscape();
				return null;
			case "enter":
			case "stay":
			case "exit":
				if (ball == null) return "cannot " + command + ": no ball in this scene";
				if (target == null) return "cannot " + command + ": no active object named " + string.Join(" ", w.Skip(1));
				// enter becomes OnTriggerEnter2D, stay OnTriggerStay2D and exit OnTriggerExit2D,
				// sent to every script on the target with the ball's Collider2D as the other
				// collider.
				Engine.SendMessage(target, "OnTrigger" + char.ToUpper(command[0]) + command.Substring(1) + "2D", ball.collider2D);
				return null;
			case "hit":
				if (ball == null) return "cannot hit: no ball in this scene";
				if (w.Length != 3 || !float.TryParse(w[1], out float x) || !float.TryParse(w[2], out float y)) return "usage: hit X Y";
				Hit(ball, new Vector2(x, y));
				return null;
			case "wait":
				if (w.Length != 2 || !float.TryParse(w[1], out float seconds) || seconds < 0) return "usage: wait SECONDS";
				Run(seconds);
				return null;
			case "quit":
				Application.Quit();
				return null;
		}
		return "unknown command: " + string.Join(" ", w);
	}

	/// <summary>The ball touches a wall at the point, as the physics engine reports a contact.</summary>
	public static void Hit(GameObject ball, Vector2 point)
	{
		// The contact names whichever wall the tag lookup returns, not the wall nearest the point;
		// only the point changes from one hit to the next.
		var contact = new Collision2D
		{
			gameObject = GameObject.FindGameObjectWithTag(StaticValues.wall),
			contacts = new[] { new ContactPoint2D { point = point } }
		};
		Engine.SendMessage(ball, "OnCollisionEnter2D", contact);
	}

	/// <summary>
	/// Builds root-to-object paths such as Parent/Child, the form Engine.Find resolves, so a
	/// printed name can be typed back into click or enter.
	/// </summary>
	static string Path(GameObject go) =>
		go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;

	/// <summary>The world sprites: every active object with a SpriteRenderer, as it stands.</summary>
	static string Look()
	{
		var look = new StringBuilder();
		foreach (GameObject go in Engine.Objects)
		{
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			// The position drops z; angle and scale show at most two decimals, so 90 prints as 90
			// and 1.234 as 1.23, and only the x scale is shown.
			if (renderer != null) look.AppendLine("  world " + Path(go) + ": " + (renderer.sprite ? renderer.sprite.name : "none") + " at " + (Vector2)go.transform.position
				+ ", angle " + go.transform.eulerAngles.z.ToString("0.##") + ", scale " + go.transform.localScale.x.ToString("0.##"));
		}
		return look.ToString();
	}

	public static string Screen()
	{
		var screen = new StringBuilder();
		screen.AppendLine("scene " + Application.loadedLevel + ", time scale " + Time.timeScale);
		foreach (GameObject go in Engine.Objects)
		{
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) screen.AppendLine("  label " + Path(go) + ": \"" + label.text + "\" (" + label.color + ")");
			UI2DSprite sprite = go.GetComponent<UI2DSprite>();
			if (sprite != null) screen.AppendLine("  sprite " + Path(go) + ": " + (sprite.sprite2D ? sprite.sprite2D.name : "none"));
		}
		screen.AppendLine("clickable: " + string.Join(", ", Engine.Objects.Where(g => g.collider && g.collider.enabled).Select(Path)));
		GameObject ball = GameObject.FindGameObjectWithTag(StaticValues.ball);
		if (ball != null)
		{
			BallLife life = ball.GetComponent<BallLife>();
			screen.AppendLine("ball: position " + (Vector2)ball.transform.position + ", velocity " + ball.rigidbody2D.velocity
				+ ", lives " + life.currentLife + ", stars " + life.numberOfStarsCurrent + ", deaths " + life.numberOfDeaths);
		}
		// Each shown message is printed once, because Screen empties the list after reading it;
		// Look leaves the list alone.
		foreach (string shown in Engine.shown) screen.AppendLine("shown: " + shown);
		Engine.shown.Clear();
		return screen.ToString();
	}
}
