// Stand-in for the Unity engine's value types and static services (Vector2/3, Color, Quaternion,
// Mathf, Random, Time, Input, Application, PlayerPrefs): only the members the game and the host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2(0, 0);
		public static Vector2 up => new Vector2(0, 1);
		public static Vector2 right => new Vector2(1, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
		public static Vector2 ClampMagnitude(Vector2 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static bool operator ==(Vector2 a, Vector2 b) => (a - b).magnitude < 1e-5f;
		public static bool operator !=(Vector2 a, Vector2 b) => !(a == b);
		public override bool Equals(object o) => o is Vector2 v && v == this;
		public override int GetHashCode() => x.GetHashCode() ^ y.GetHashCode();
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static float Distance(Vector3 a, Vector3 b) => (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public struct Quaternion
	{
		/// <summary>
		/// This identity has every component at 0, whereas Unity's Quaternion.identity has w = 1.
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);
		/// <summary>
		/// The text reads "white", "black" or an rgb form with no alpha, whereas Unity prints all
		/// four RGBA components.
		/// </summary>
		public override string ToString() => r == 1 && g == 1 && b == 1 ? "white" : r == 0 && g == 0 && b == 0 ? "black"
			: string.Format(CultureInfo.InvariantCulture, "rgb({0:0.##}, {1:0.##}, {2:0.##})", r, g, b);
	}

	public enum Space { World, Self }
	public enum KeyCode { Escape }

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public const float Deg2Rad = PI / 180f;
		public const float Rad2Deg = 180f / PI;
		public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
		public static float Cos(float f) => (float)Math.Cos(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static float Abs(float f) => Math.Abs(f);
		public static int RoundToInt(float f) => (int)Math.Round(f, MidpointRounding.ToEven);
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		public static bool Approximately(float a, float b) => Math.Abs(b - a) < Math.Max(1e-6f * Math.Max(Math.Abs(a), Math.Abs(b)), 1e-6f);
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Input
	{
		internal static bool escapeNow, escapeNext;
		/// <summary>
		/// The key argument is ignored and escapeNow is returned for any key; Unity checks the key
		/// that is asked for.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => escapeNow;
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static int levelCount => Engine.scenes.Count;
		public static int targetFrameRate;
		public static void LoadLevel(int index) => Engine.pendingLevel = index;
		public static void Quit() { PlayerPrefs.Save(); Engine.quit = true; }
		/// <summary>
		/// The URL is only reported through Engine.Show, whereas Unity opens it in the browser.
		/// </summary>
		public static void OpenURL(string url) => Engine.Show("url " + url);
	}

	/// <summary>Key-value store kept in a plain text file (key, type and value on a line).</summary>
	public static class PlayerPrefs
	{
		static string path = "playerprefs.txt";
		static Dictionary<string, object> values;

		public static string File { get => path; set { path = value; values = null; } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, object>();
				if (System.IO.File.Exists(path))
					foreach (string line in System.IO.File.ReadAllLines(path))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						values[p[0]] = p[1] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture)
							: p[1] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
					}
				return values;
			}
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0f;
		public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void SetFloat(string key, float value) => Values[key] = value;
		public static void SetString(string key, string value) => Values[key] = value;

		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Values)
				lines.Add(kv.Key + "\t" + (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
					+ Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			System.IO.File.WriteAllLines(path, lines);
		}
	}
}
