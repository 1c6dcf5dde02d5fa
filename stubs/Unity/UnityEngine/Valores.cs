// Stand-in of the Unity engine (a whole engine is not rebuilt): values, textures and the device's services, only the members that src/ calls.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	}

	public struct Quaternion
	{
		/// <summary>
		/// This gives the all-zero default, while Unity's identity has w equal to 1; in this stub
		/// only TRS takes it, and TRS ignores it.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	// No pixels are drawn: the matrix only keeps the scale it was given.
	public struct Matrix4x4
	{
		public Vector3 escala;
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s) { return new Matrix4x4 { escala = s }; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color32(Color c) { return new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a)); }
		private static byte Byte(float f) { return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f); }
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta)
		{
			return Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		}
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static float Clamp01(float f) { return Math.Clamp(f, 0f, 1f); }
	}

	public static class Random
	{
		private static readonly System.Random azar = new System.Random();
		/// <summary>
		/// This never returns max, since NextDouble stays below 1; Unity's float Range can return
		/// max.
		/// </summary>
		public static float Range(float min, float max) { return min + (float)azar.NextDouble() * (max - min); }
	}

	public enum TextureFormat { RGBA32, ARGB32 }

	public class Texture2D : Object
	{
		public int width { get; private set; }
		public int height { get; private set; }
		private Color32[] pixeles;

		/// <summary>
		/// The format and mip chain are ignored, unlike Unity, which stores the pixels in that
		/// format; here every pixel starts as the zero Color32.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipChain = true)
		{
			Redimensionar(width, height, new Color32[width * height]);
		}

		internal void Redimensionar(int ancho, int alto, Color32[] nuevos)
		{
			width = ancho;
			height = alto;
			pixeles = nuevos;
		}

		public void SetPixel(int x, int y, Color color) { pixeles[y * width + x] = color; }
		public Color32[] GetPixels32() { return (Color32[])pixeles.Clone(); }
		public void SetPixels32(Color32[] colors) { colors.CopyTo(pixeles, 0); }
		// Nothing is uploaded to a graphics card here.
		public void Apply() { }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// These are settable here and start at 640 by 960; in Unity they are read-only and come
		/// from the display.
		/// </summary>
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 960;
		public static int sleepTimeout { get; set; }
	}

	public static class Time
	{
		private static readonly Stopwatch reloj = Stopwatch.StartNew();
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get { return (float)reloj.Elapsed.TotalSeconds; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogWarning(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}

	public static class Application
	{
		public static void Quit() { Reproductor.Salido = true; }

		// This device has no browser: the host keeps the URLs opened.
		public static void OpenURL(string url) { Reproductor.Abiertas.Add(url); }
	}

	// Kept in a file beside the running program, so that they survive a restart.
	public static class PlayerPrefs
	{
		private static string Ruta { get { return Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); } }

		private static Dictionary<string, string> Leer()
		{
			return File.Exists(Ruta) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(Ruta)) : new Dictionary<string, string>();
		}

		public static string GetString(string key) { return Leer().TryGetValue(key, out string valor) ? valor : string.Empty; }
		public static int GetInt(string key) { return int.TryParse(GetString(key), out int valor) ? valor : 0; }
		public static void SetInt(string key, int value) { SetString(key, value.ToString()); }

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> valores = Leer();
			valores[key] = value;
			File.WriteAllText(Ruta, JsonSerializer.Serialize(valores));
		}
	}
}
