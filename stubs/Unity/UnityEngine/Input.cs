// Stand-in of Unity's input (a device is not rebuilt): the touches and keys that the host sets for a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode { None, Escape }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static Touch[] toques = new Touch[0];
		internal static HashSet<KeyCode> teclas = new HashSet<KeyCode>(), teclasAntes = new HashSet<KeyCode>();
		private static Vector3 raton;

		public static Touch[] touches { get { return toques; } }
		public static int touchCount { get { return toques.Length; } }
		public static Touch GetTouch(int index) { return toques[index]; }

		// As on a phone, the mouse follows the first touch and stays where it was lifted.
		public static Vector3 mousePosition { get { return toques.Length > 0 ? raton = toques[0].position : raton; } }

		public static bool GetKey(KeyCode key) { return teclas.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !teclas.Contains(key) && teclasAntes.Contains(key); }
	}
}
