// A plain stand-in for the Unity engine, not Unity: the scene objects and components the game calls, with a
// frame loop, simple physics and text output in place of graphics and sound.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
	public string name;
	internal bool destroyed;

	public static implicit operator bool(Object o) => o != null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

	public static void Destroy(Object obj, float delay = 0) => Engine.destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));

	public static Object Instantiate(Object original) => Copy((GameObject)original, null);

	static GameObject Copy(GameObject original, Transform parent)
	{
		GameObject copy = new GameObject(original.name);
		copy.SetActive(original.activeSelf);
		if (parent != null)
			copy.transform.parent = parent;
		copy.transform.localPosition = original.transform.localPosition;
		copy.transform.localScale = original.transform.localScale;
		foreach (Component c in original.components)
		{
			if (c is Transform)
				continue;
			Component k = (Component)c.MemberwiseClone();
			k.gameObject = copy;
			copy.components.Add(k);
		}
		foreach (Transform child in original.transform.children)
			Copy(child.gameObject, copy.transform);
		return copy;
	}

	public static Object[] FindObjectsOfType(Type type)
	{
		List<Object> found = new List<Object>();
		foreach (GameObject o in Engine.scene)
			if (o.activeInHierarchy)
				found.AddRange(o.components.FindAll(type.IsInstanceOfType));
		return found.ToArray();
	}
}

public class GameObject : Object
{
	internal List<Component> components = new List<Component>();
	public Transform transform;
	public bool activeSelf { get; private set; } = true;

	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		Engine.scene.Add(this);
	}

	public bool activeInHierarchy => activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
	public void SetActive(bool value) => activeSelf = value;
	public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
	public Collider collider => (Collider)GetComponent(typeof(Collider));
	public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
	public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

	public Component AddComponent(Type type)
	{
		Component c = (Component)Activator.CreateInstance(type);
		c.gameObject = this;
		components.Add(c);
		return c;
	}
}

public class Component : Object
{
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public Rigidbody rigidbody => gameObject.rigidbody;
	public Collider collider => gameObject.collider;
	/// <summary>
	/// Bounds here are the position with localScale as size, ignoring the mesh, rotation and parent
	/// scale. Unity takes bounds from the mesh or collider shape in world space.
	/// </summary>
	internal Bounds box => new Bounds(transform.position, transform.localScale);
	public Component GetComponent(Type type) => gameObject.GetComponent(type);

	public Component[] GetComponentsInChildren(Type type)
	{
		List<Component> found = gameObject.components.FindAll(type.IsInstanceOfType);
		foreach (Transform child in transform.children)
			found.AddRange(child.GetComponentsInChildren(type));
		return found.ToArray();
	}
}

public class Transform : Component
{
	Transform up;
	internal List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);

	public Transform parent
	{
		get => up;
		// Setting a parent never removes the child from its old parent's list, and null throws
		// here. Unity detaches the transform instead.
		set { up = value; value.children.Add(this); }
	}

	public Vector3 position//children follow their parent
	{
		// Parent scale and rotation are ignored, unlike Unity's position.
		get => up != null ? up.position + localPosition : localPosition;
		set => localPosition = up != null ? value - up.position : value;
	}
}

public class Behaviour : Component
{
	public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
	internal bool awoken, started;
}

public class Rigidbody : Component
{
	public float mass = 1;
	public Vector3 velocity;
	public void AddForce(Vector3 force) => velocity = velocity + force / mass * 0.02f;//over one physics step
	public void AddRelativeForce(Vector3 force) => AddForce(force);
	public void AddTorque(Vector3 torque) { }//rotation is not simulated
	public void AddRelativeTorque(Vector3 torque) { }
}

public class Collider : Behaviour
{
	public bool isTrigger;
	internal List<Collider> inside = new List<Collider>();
	public Bounds bounds => box;
}

public class MeshRenderer : Behaviour
{
	public Material material;
	public Bounds bounds => box;
}

public class Camera : Behaviour
{
	/// <summary>
	/// Returns the first active camera found, where Unity picks the one tagged MainCamera.
	/// </summary>
	public static Camera main => FindObjectsOfType(typeof(Camera)) is [Camera first, ..] ? first : null;

	/// <summary>
	/// Uses a fixed 100 pixels per unit around the camera with no projection, unlike Unity's
	/// camera.
	/// </summary>
	public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3((p.x - Screen.width / 2) / 100, (p.y - Screen.height / 2) / 100, p.z);

	public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3((p.x - transform.position.x) * 100 + Screen.width / 2, (p.y - transform.position.y) * 100 + Screen.height / 2, p.z - transform.position.z);
}

public class TextMesh : Component
{
	public string text;
}

public class AudioSource : Behaviour
{
	/// <summary>
	/// Setting mute only prints a line and cannot be read back. Unity's mute is readable and
	/// silences the source.
	/// </summary>
	public bool mute { set => Engine.Say(value ? "music off" : "music on"); }

	public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Say("sound: " + clip.name);
}

public class Material : Object { public Texture mainTexture; }
public class Texture : Object { }
public class AudioClip : Object { }
public class GUISkin : Object { }
public class WaitForEndOfFrame { }

public static class Engine//the host's side: levels, frames, input and the screen listing
{
	public static List<GameObject> scene = new List<GameObject>();
	public static Action<int> buildLevel;
	public static bool quit;
	internal static int levelToLoad = -1;
	internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
	internal static List<IEnumerator> coroutines = new List<IEnumerator>();
	internal static List<string> gui = new List<string>();

	public static void Say(string line) => Console.WriteLine(line);

	public static void Load(int level)
	{
		scene.ForEach(o => o.destroyed = true);
		scene.Clear();
		destroys.Clear();
		coroutines.Clear();
		gui.Clear();
		Application.loadedLevel = level;
		Say("level " + level + " loaded");
		buildLevel(level);
		Frame();//the first frame, before anything shows
	}

	public static void Frame()
	{
		Time.deltaTime = 0.02f * Time.timeScale;
		Time.time += Time.deltaTime;
		// Awake runs at the next frame here. Unity calls it inside AddComponent for an active
		// object, before any fields set afterwards are in place.
		Each("Awake", b => { bool due = !b.awoken; b.awoken = true; return due; });
		Each("Start", b => b.enabled && !b.started && (b.started = true));
		Each("Update", b => b.enabled);
		foreach (GameObject o in scene)
		{
			Rigidbody r = o.rigidbody;
			if (r && o.activeInHierarchy)
			{
				r.velocity = r.velocity + new Vector3(0, -9.81f, 0) * Time.deltaTime;
				o.transform.position = o.transform.position + r.velocity * Time.deltaTime;
			}
		}
		foreach (GameObject t in scene.ToArray())
		{
			Collider trigger = t.collider;
			if (trigger && trigger.isTrigger && trigger.enabled && t.activeInHierarchy)
				foreach (GameObject o in scene.ToArray())
				{
					Collider c = o.collider;
					bool entered = c && c != trigger && c.enabled && o.activeInHierarchy && trigger.bounds.Intersects(c.bounds);
					if (entered && !trigger.inside.Contains(c))
						t.components.ForEach(b => Call(b, "OnTriggerEnter", c));
					trigger.inside.Remove(c);
					if (entered)
						trigger.inside.Add(c);
				}
		}
		gui.Clear();
		Each("OnGUI", b => b.enabled);
		foreach (IEnumerator e in coroutines.ToArray())
			if (!e.MoveNext())
				coroutines.Remove(e);
		foreach (KeyValuePair<Object, float> d in destroys.ToArray())
			if (d.Value <= Time.time)
			{
				destroys.Remove(d);
				Kill(d.Key);
			}
		if (levelToLoad >= 0)
		{
			int level = levelToLoad;
			levelToLoad = -1;
			Load(level);
		}
	}

	static void Kill(Object obj)
	{
		obj.destroyed = true;
		scene.Remove(obj as GameObject);
		if (obj is GameObject g)
			g.transform.children.ForEach(child => Kill(child.gameObject));
	}

	static void Each(string method, Func<MonoBehaviour, bool> due)
	{
		List<MonoBehaviour> all = new List<MonoBehaviour>();
		foreach (GameObject o in scene)
			foreach (Component c in o.components)
				if (c is MonoBehaviour b)
					all.Add(b);
		foreach (MonoBehaviour b in all)
			if (b.gameObject.activeInHierarchy && due(b) && Call(b, method) is IEnumerator e && e.MoveNext())
				coroutines.Add(e);//a coroutine's yield resumes at the end of the frame
	}

	static object Call(Component b, string method, params object[] args) => b.GetType().GetMethod(method)?.Invoke(b, args);

	public static void Click(float x, float y)//button down for one frame, up the next
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Input.held = true;
		Frame();
		Input.held = false;
		Input.up = true;
		Frame();
		Input.up = false;
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			Frame();
	}

	public static void Look()
	{
		foreach (GameObject o in scene)
		{
			MeshRenderer r = (MeshRenderer)o.GetComponent(typeof(MeshRenderer));
			TextMesh t = (TextMesh)o.GetComponent(typeof(TextMesh));
			Vector3 p = Camera.main.WorldToScreenPoint(o.transform.position);
			if (r && r.enabled && o.activeInHierarchy)
				Say(o.name + " \"" + (t ? t.text : r.material?.mainTexture?.name) + "\" at " + (int)Math.Round(p.x) + " " + (int)Math.Round(p.y));
		}
		gui.ForEach(Say);
	}
}
