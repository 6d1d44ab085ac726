// A plain stand-in for the Unity engine, not Unity: the values and static services the game calls. PlayerPrefs
// live in memory; sounds, levels, URLs, quitting and log lines are printed.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
}

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
	public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
	public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
}

public struct Bounds
{
	public Vector3 center, size;
	public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	public Vector3 min => center - size * 0.5f;
	public Vector3 max => center + size * 0.5f;
	public bool Intersects(Bounds b) => min.x <= b.max.x && b.min.x <= max.x && min.y <= b.max.y && b.min.y <= max.y && min.z <= b.max.z && b.min.z <= max.z;
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
}

public class GUIContent
{
	public string text;
	public Texture image;
	public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
}

public static class Time
{
	public static float time, deltaTime, timeScale = 1;//a frame is 0.02 s, scaled by timeScale
}

public static class Input
{
	public static Vector3 mousePosition;
	internal static bool held, up;
	/// <summary>
	/// Both mouse calls ignore which button is asked for and report the single simulated button.
	/// Unity reports the button given.
	/// </summary>
	public static bool GetMouseButton(int button) => held;
	public static bool GetMouseButtonUp(int button) => up;
}

public static class PlayerPrefs
{
	static Dictionary<string, int> ints = new Dictionary<string, int>();
	public static bool HasKey(string key) => ints.ContainsKey(key);
	public static int GetInt(string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
	public static void SetInt(string key, int value) => ints[key] = value;
	public static void DeleteAll() => ints.Clear();
}

public static class Debug
{
	public static void LogWarning(object message) => Engine.Say("warning: " + message);
}

public static class Random
{
	static System.Random generator = new System.Random(1);//a fixed seed: the same input plays the same game
	/// <summary>
	/// NextDouble stays below 1, so max is never returned. Unity's float Range can return max.
	/// </summary>
	public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	public static int Range(int min, int max) => min + (int)(generator.NextDouble() * (max - min));
}

public static class Application
{
	public static int loadedLevel;
	public static void LoadLevel(int level) => Engine.levelToLoad = level;
	public static void Quit() { Engine.quit = true; Engine.Say("quit"); }
	public static void OpenURL(string url) => Engine.Say("open URL " + url);
}

public static class Screen
{
	/// <summary>
	/// A fixed 800 by 600 screen, where Unity gives the real window size.
	/// </summary>
	public static int width = 800, height = 600;
}

public static class GUI//rectangles from the top left, clicks from the bottom left
{
	public static GUISkin skin;

	public static void Label(Rect r, string text) => Engine.gui.Add("label \"" + text + "\" at " + Centre(r));

	public static bool Button(Rect r, GUIContent content)
	{
		Engine.gui.Add("button \"" + content.text + "\" at " + Centre(r));
		Vector3 m = Input.mousePosition;
		return Input.up && r.x <= m.x && m.x <= r.x + r.width && r.y <= Screen.height - m.y && Screen.height - m.y <= r.y + r.height;
	}

	static string Centre(Rect r) => (int)(r.x + r.width / 2) + " " + (int)(Screen.height - r.y - r.height / 2);
}
