// Stand-in for the Unity engine (UnityEngine): value types, math, time, input, physics hit tests,
// renderers and the debug log. Only the members that the game, the player and the tests call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 one { get { return new Vector3(1, 1, 1); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		public void Scale(Vector3 s) { x *= s.x; y *= s.y; z *= s.z; }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
	}

	/// <summary>Holds only its Euler angles.</summary>
	public struct Quaternion
	{
		public Vector3 eulerAngles;
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color clear { get { return new Color(0, 0, 0, 0); } }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Bounds
	{
		public Vector3 size;
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public static class Random
	{
		/// <summary>
		/// The generator starts from a fixed seed, so every run draws the same numbers, unlike
		/// Unity, which seeds it randomly at startup.
		/// </summary>
		internal static System.Random source = new System.Random(1);
		public static void InitState(int seed) { source = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : source.Next(min, max); }
	}

	public static class Time
	{
		public static float deltaTime { get { return Engine.deltaTime; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Out.WriteLine(message); }
		public static void LogError(object message) { Engine.Out.WriteLine("ERROR: " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// A fixed size, unlike Unity, where these give the real screen's size.
		/// </summary>
		public static int width = 480, height = 800;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	/// <summary>The player queues a touch or key for the next frame; it lasts that frame.</summary>
	public static class Input
	{
		static List<Touch> nextTouches = new List<Touch>();
		static List<KeyCode> nextKeys = new List<KeyCode>();
		static Touch[] frameTouches = new Touch[0];
		static List<KeyCode> frameKeys = new List<KeyCode>();

		public static Touch[] touches { get { return frameTouches; } }
		public static bool GetKeyDown(KeyCode key) { return frameKeys.Contains(key); }

		public static void QueueTouch(Vector2 position) { nextTouches.Add(new Touch { phase = TouchPhase.Began, position = position }); }
		public static void QueueKey(KeyCode key) { nextKeys.Add(key); }

		internal static void BeginFrame()
		{
			frameTouches = nextTouches.ToArray();
			frameKeys = new List<KeyCode>(nextKeys);
			nextTouches.Clear(); nextKeys.Clear();
		}

		internal static void Clear() { frameTouches = new Touch[0]; frameKeys.Clear(); }
	}

	/// <summary>Screen and world coordinates are the same.</summary>
	public class Camera
	{
		public static Camera main { get; } = new Camera();
		/// <summary>
		/// The point comes back unchanged, unlike Unity, which converts it through the camera's
		/// projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	public static class Physics2D
	{
		/// <summary>Hits the first enabled box of an active object that holds the point.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			// The direction is ignored: only boxes holding the origin count, and the first in the
			// engine's object list wins. Unity instead casts along the direction and reports the
			// nearest hit.
			foreach (GameObject go in Engine.objects)
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box == null || !box.enabled) continue;
				Vector3 s = go.transform.lossyScale, p = go.transform.position;
				if (Math.Abs(origin.x - p.x) <= Math.Abs(box.size.x * s.x) / 2 + 1e-4f && Math.Abs(origin.y - p.y) <= Math.Abs(box.size.y * s.y) / 2 + 1e-4f)
					return new RaycastHit2D { collider = box };
			}
			return new RaycastHit2D();
		}
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	/// <summary>A blank image of a given size.</summary>
	public class Sprite : Object
	{
		public Vector2 size;
		public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
	}

	public class SpriteRenderer : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public Bounds bounds
		{
			get
			{
				Vector3 s = transform.lossyScale;
				Vector2 size = sprite == null ? Vector2.zero : sprite.size;
				return new Bounds { size = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), 0) };
			}
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public enum FontStyle { Normal, Bold }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }
}
