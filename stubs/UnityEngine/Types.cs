// Stand-in for the Unity engine's values, components and services that the game's scripts call:
// math types, audio (plays nothing: no audio device), sprites, 2D colliders, camera, input, time,
// PlayerPrefs (in memory), Random, WWW (a real HTTP GET) and Application.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 right { get { return new Vector3(1f, 0f, 0f); } }
		public static Vector3 down { get { return new Vector3(0f, -1f, 0f); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public void Normalize()
		{
			float m = (float)Math.Sqrt(x * x + y * y + z * z);
			this = m > 1e-5f ? this * (1f / m) : new Vector3(0f, 0f, 0f);
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * Math.Clamp(t, 0f, 1f);
		}
	}

	// Only turns about z: the game is flat.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double a = q.eulerAngles.z * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(a) - v.y * Math.Sin(a)), (float)(v.x * Math.Sin(a) + v.y * Math.Cos(a)), v.z);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f, 1f); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Ray { }

	public struct RaycastHit { }

	// No 3D colliders in the stand-in, so a ray hits nothing.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { hitInfo = new RaycastHit(); return false; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public float volume = 1f;

		public void PlayOneShot(AudioClip clip) { }
	}

	public class SpriteRenderer : Component
	{
		public Color color = new Color(1f, 1f, 1f, 1f);
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D { }

	// No renderer: screen and world coordinates are the same.
	public class Camera : Behaviour
	{
		public static Camera main {
			get {
				GameObject g = GameObject.FindGameObjectWithTag("MainCamera");
				return g ? g.GetComponent<Camera>() : null;
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(); }
	}

	public static class Time
	{
		public static float deltaTime;
		/// <summary>
		/// Nothing reads timeScale. Host sets deltaTime directly, so unlike Unity, deltaTime is
		/// never scaled.
		/// </summary>
		public static float timeScale = 1f;
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public enum KeyCode { Escape }

	// Set by the host (Host.Hold, Host.Release, Host.Press).
	public static class Input
	{
		public static Vector3 mousePosition;
		internal static bool fire1;
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		/// <summary>
		/// Any button name other than "Fire1" reads false here. In Unity, any button defined in the
		/// input settings can be read.
		/// </summary>
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && fire1; }

		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static int GetInt(string key) { return prefs.TryGetValue(key, out object v) && v is int i ? i : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static float GetFloat(string key) { return prefs.TryGetValue(key, out object v) && v is float f ? f : 0f; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static void DeleteAll() { prefs.Clear(); }
	}

	public static class Random
	{
		static System.Random generator = new System.Random();

		// The upper bound is excluded.
		public static int Range(int min, int max) { return generator.Next(min, max); }

		public static void InitState(int seed) { generator = new System.Random(seed); }
	}

	// An HTTP GET in the background; HttpClient honours the usual proxy settings.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task request;

		public WWW(string url) { request = client.GetAsync(url); }

		public bool isDone { get { return request.IsCompleted; } }
	}

	public static class Application
	{
		public static void LoadLevel(string name)
		{
			if (Host.Has(name)) {
				Host.levelToLoad = name;
			} else {
				Console.Error.WriteLine("Level '" + name + "' couldn't be loaded: no such scene");
			}
		}

		public static void Quit() { Host.quit = true; }
	}

	// No device: nothing vibrates.
	public static class Handheld
	{
		public static void Vibrate() { }
	}

	public static class SystemInfo
	{
		/// <summary>
		/// This returns the machine name, not Unity's per-device identifier.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}
}

namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		/// <summary>
		/// Setting value neither clamps it nor raises onValueChanged, unlike Unity's Slider.
		/// Game.Do sends the volume message itself.
		/// </summary>
		public float value;
	}
}
