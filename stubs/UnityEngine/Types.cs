// Stand-in for Unity's value types, assets and small static services (Unity can't be had here).
using System;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public Vector3 (float x, float y) : this (x, y, 0f)
		{
		}

		public static Vector3 one {
			get { return new Vector3 (1f, 1f, 1f); }
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		public override string ToString ()
		{
			return string.Format ("({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	public struct Color : IEquatable<Color>
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public Color (float r, float g, float b) : this (r, g, b, 1f)
		{
		}

		public static Color white { get { return new Color (1f, 1f, 1f); } }
		public static Color black { get { return new Color (0f, 0f, 0f); } }

		public bool Equals (Color other)
		{
			return r == other.r && g == other.g && b == other.b && a == other.a;
		}

		public override bool Equals (object other)
		{
			return other is Color c && Equals (c);
		}

		public override int GetHashCode ()
		{
			return HashCode.Combine (r, g, b, a);
		}

		public static bool operator == (Color lhs, Color rhs)
		{
			return lhs.Equals (rhs);
		}

		public static bool operator != (Color lhs, Color rhs)
		{
			return !lhs.Equals (rhs);
		}
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object
	{
		public Font (string name)
		{
			this.name = name;
		}
	}

	public class AudioClip : Object
	{
		public AudioClip (string name)
		{
			this.name = name;
		}
	}

	public enum KeyCode
	{
		Escape
	}

	public enum SystemLanguage
	{
		English, Russian, Spanish, German, French, Portuguese, Polish, Korean, Japanese, Lithuanian
	}

	public static class Screen
	{
		/// <summary>
		/// These sizes are fixed, settable fields in this stub, whereas Unity reports the real
		/// screen resolution.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
	}

	public static class Time
	{
		public static float deltaTime {
			// This stub always returns one thirtieth of a second, whereas Unity gives the time the
			// last frame actually took.
			get { return 1f / 30f; }
		}
	}

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keyDown == key;
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random ();

		public static int Range (int min, int max)
		{
			return max <= min ? min : random.Next (min, max);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Engine.Print ("log", message == null ? "Null" : message.ToString ());
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class AudioSource
	{
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			// No sound plays here: the clip name goes to Engine.Print, and only while the listener
			// volume is above zero, whereas Unity creates a temporary audio source and plays the
			// clip.
			if (AudioListener.volume > 0f) {
				Engine.Print ("sound", clip.name);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame
	{
	}
}
