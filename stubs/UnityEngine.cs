// Stands in for Unity: what src/ calls, and Engine.Frame, which the host runs each frame.
global using Vector3 = System.Numerics.Vector3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Extensions {
	extension(Vector3) {
		public static Vector3 zero => Vector3.Zero;
		public static Vector3 up => Vector3.UnitY;
		public static Vector3 ClampMagnitude(Vector3 v, float max) => v.Length() > max ? Vector3.Normalize(v) * max : v;
	}
}

record Call(Component target, string method, float time, float rate);

public static class Engine {
	public static List<GameObject> scene = new();
	internal static List<Call> calls = new();

	public static void Frame() {
		Time.time += Time.deltaTime;
		foreach (var g in scene.ToArray()) if (g.activeSelf) g.SendMessage("Update");
		foreach (var c in calls.ToArray()) if (c.time <= Time.time && calls.Remove(c) && scene.Contains(c.target.gameObject)) {
			if (c.rate > 0) calls.Add(c with { time = c.time + c.rate });
			c.target.Send(c.method);
		}
		scene.RemoveAll(g => g.destroyAt <= Time.time);
		foreach (var g in scene.ToArray()) if (g.GetComponent<SpriteRenderer>() is { } r) {
			var (was, p) = (r.isVisible, Vector3.Abs(g.transform.position));
			// Visibility here is a fixed box, |x| ≤ 10 and |y| ≤ 6 around the origin, unlike
			// Unity, where isVisible tells whether any camera renders the sprite.
			r.isVisible = p.X <= 10 && p.Y <= 6;
			if (was && !r.isVisible) g.SendMessage("OnBecameInvisible");
		}
	}
}

public class Object {
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
		var g = (GameObject)original.MemberwiseClone();
		g.transform = new Transform { position = position };
		g.components = original.components.Select(c => (Component)c.MemberwiseClone()).ToList();
		g.components.ForEach(c => c.gameObject = g);
		Engine.scene.Add(g);
		g.SendMessage("Awake");
		// Start is sent at once here, unlike Unity, which calls it just before the object's first
		// Update.
		g.SendMessage("Start");
		return g;
	}

	public static void Destroy(GameObject obj, float t = 0) => obj.destroyAt = Time.time + t;
}

public class GameObject : Object {
	public string name, tag;
	public bool activeSelf = true;
	public Transform transform = new();
	internal List<Component> components = new();
	internal float destroyAt = float.MaxValue;

	public void SetActive(bool value) => activeSelf = value;

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

	public void SendMessage(string methodName) => components.ForEach(c => c.Send(methodName));

	/// <summary>
	/// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
	/// </summary>
	public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
}

public struct Quaternion {
	public static Quaternion identity;
}

public class Transform {
	public Vector3 position, eulerAngles;

	public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public class Component : Object {
	public GameObject gameObject;

	public T GetComponent<T>() => gameObject.GetComponent<T>();

	internal void Send(string methodName) => GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
}

public class MonoBehaviour : Component {
	public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
	public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.calls.Add(new(this, methodName, Time.time + time, repeatRate));
}

public class Camera : Component {
	public static Camera main => Engine.scene.SelectMany(g => g.components).OfType<Camera>().FirstOrDefault();
}

public class TextMesh : Component {
	public string text;
}

public enum Color { white, red }

public class SpriteRenderer : Component {
	public Color color;
	public bool isVisible;
}

public static class Mathf {
	public static float Pow(float f, float p) => MathF.Pow(f, p);
}

public static class Random {
	public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
}

public static class Time {
	// adds up to whole seconds exactly
	public static float time, deltaTime = 1 / 64f;
}

public static class Input {
	public static float horizontal, vertical;
	public static string keyDown;

	public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : vertical;
	public static bool GetKeyDown(string name) => name == keyDown;
}

public static class Application {
	public static bool quit;
	public static int loadedLevel;
	public static Action<int> load;

	public static void Quit() => quit = true;
	public static void LoadLevel(int index) {
		Engine.scene.Clear();
		load(loadedLevel = index);
	}
}
