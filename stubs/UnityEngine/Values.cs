// A stand-in for Unity's engine: the value types and static services that the scripts in src/
// call, written from how they use them. Input is set by the host program instead of a device.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static Vector2 operator +(Vector2 a, Vector2 b) {
			return new Vector2(a.x + b.x, a.y + b.y);
		}
		public static implicit operator Vector3(Vector2 v) {
			return new Vector3(v.x, v.y, 0f);
		}
		public static implicit operator Vector2(Vector3 v) {
			return new Vector2(v.x, v.y);
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}
		public static bool operator ==(Vector3 a, Vector3 b) {
			return a.x == b.x && a.y == b.y && a.z == b.z;
		}
		public static bool operator !=(Vector3 a, Vector3 b) {
			return !(a == b);
		}
		public override bool Equals(object other) {
			return other is Vector3 && this == (Vector3)other;
		}
		public override int GetHashCode() {
			return HashCode.Combine(x, y, z);
		}
	}

	/// <summary>
	/// Nothing turns, so a rotation holds no value.
	/// </summary>
	public struct Quaternion
	{
		public static Quaternion identity {
			get { return new Quaternion(); }
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;
		public Color(float r, float g, float b, float a = 1f) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static Color red {
			get { return new Color(1f, 0f, 0f); }
		}
		public static Color green {
			get { return new Color(0f, 1f, 0f); }
		}
		public static Color grey {
			get { return new Color(0.5f, 0.5f, 0.5f); }
		}
	}

	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;
		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf
	{
		public static int Max(int a, int b) {
			return Math.Max(a, b);
		}
		public static float Max(float a, float b) {
			return Math.Max(a, b);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Seconds of the frame that runs; Host.RunFrame sets it.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	public static class Debug
	{
		public static void Log(object message) {
			Console.Error.WriteLine(message);
		}
	}

	public static class Random
	{
		private static System.Random generator = new System.Random();
		public static void InitState(int seed) {
			generator = new System.Random(seed);
		}
		/// <summary>
		/// max is excluded.
		/// </summary>
		public static int Range(int min, int max) {
			return generator.Next(min, max);
		}
	}

	/// <summary>
	/// The host sets the pointer and the left button; GetMouseButtonDown is true only on the frame
	/// in which the button went down.
	/// </summary>
	public static class Input
	{
		private static bool buttonHeld;
		private static bool buttonHeldLastFrame;
		public static Vector3 mousePosition { get; set; }

		public static void SetMouseButton(bool held) {
			buttonHeld = held;
		}
		public static bool GetMouseButton(int button) {
			return button == 0 && buttonHeld;
		}
		public static bool GetMouseButtonDown(int button) {
			return GetMouseButton(button) && !buttonHeldLastFrame;
		}
		internal static void EndFrame() {
			buttonHeldLastFrame = buttonHeld;
		}
	}
}
