// The host side of the engine stand-in: plays the part of the Unity player for the host example and the tests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Reproductor
	{
		public const float paso = 1f / 30f;
		internal static List<GameObject> objetos = new List<GameObject>();
		internal static List<Coroutine> rutinas = new List<Coroutine>();
		private static readonly Dictionary<(Type, string), MethodInfo> metodos = new Dictionary<(Type, string), MethodInfo>();
		private static Touch[] toquesSiguientes = new Touch[0];
		private static KeyCode[] teclasSiguientes = new KeyCode[0];

		public static List<Elemento> Pantalla { get; private set; } = new List<Elemento>();
		public static List<Exception> Errores { get; } = new List<Exception>();
		public static bool Salido { get; internal set; }
		public static List<string> Abiertas { get; } = new List<string>();

		// As Unity does when it loads the scripts' assembly.
		public static void Cargar(Assembly ensamblado)
		{
			foreach (MethodInfo m in ensamblado.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
			{
				if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute))) m.Invoke(null, null);
			}
		}

		// The next frame's input: a click on button n, a text typed into field n, the touches, the keys held down.
		public static void Pulsar(int boton) { GUI.botonPulsado = boton; }
		public static void Escribir(int campo, string texto) { GUI.textosEscritos[campo] = texto; }
		public static void Tocar(params Touch[] toques) { toquesSiguientes = toques; }
		public static void Teclas(params KeyCode[] teclas) { teclasSiguientes = teclas; }

		// Frames of one finger moving DY pixels upward from the middle of the screen (Unity's touches: y grows upward).
		public static void Arrastrar(float dy) { Mover(0, dy); }

		// Frames of two fingers whose distance changes by D (positive: apart).
		public static void Pellizcar(float distancia) { Mover(distancia, 0); }

		private static void Mover(float distancia, float dy)
		{
			const int pasos = 5;
			float separacion = 100 + Math.Abs(distancia) / 2;
			for (int i = 0; i <= pasos + 1; i++)
			{
				float avance = Math.Min(i, pasos) / (float)pasos;
				TouchPhase fase = i == 0 ? TouchPhase.Began : i > pasos ? TouchPhase.Ended : TouchPhase.Moved;
				Vector2 delta = fase == TouchPhase.Moved ? new Vector2(distancia / pasos / 2, dy / pasos) : new Vector2(0, 0);
				Touch primero = new Touch { position = new Vector2(Screen.width / 2 - separacion - distancia * avance / 2, Screen.height / 2 + dy * avance), deltaPosition = new Vector2(-delta.x, delta.y), phase = fase };
				Touch segundo = new Touch { position = new Vector2(Screen.width / 2 + separacion + distancia * avance / 2, Screen.height / 2), deltaPosition = new Vector2(delta.x, 0), phase = fase };
				Tocar(distancia == 0 ? new[] { primero } : new[] { primero, segundo });
				Frame();
			}
		}

		public static void Frame()
		{
			Time.time += paso;
			Input.toques = toquesSiguientes;
			Input.teclasAntes = Input.teclas;
			Input.teclas = new HashSet<KeyCode>(teclasSiguientes);
			toquesSiguientes = new Touch[0];
			teclasSiguientes = new KeyCode[0];

			foreach (Component c in Vivos().Where(c => !c.iniciado).ToList())
			{
				c.iniciado = true;
				Llamar(c, "Start");
			}
			foreach (Component c in Vivos().ToList()) Llamar(c, "Update");
			foreach (Coroutine r in rutinas.ToList()) r.Avanzar();
			rutinas.RemoveAll(r => r.terminada || r.dueno.gameObject.destruido);

			GUI.registro = new List<Elemento>();
			GUI.botones = GUI.campos = 0;
			foreach (Component c in Vivos().ToList()) Llamar(c, "OnGUI");
			Pantalla = GUI.registro;
			GUI.botonPulsado = 0;
			GUI.textosEscritos.Clear();
			objetos.RemoveAll(o => o.destruido);
		}

		// Drops every object, as a scene change does, so that a new start begins clean.
		public static void Reiniciar()
		{
			foreach (GameObject o in objetos) Object.Destroy(o);
			objetos.Clear();
			rutinas.Clear();
			Errores.Clear();
			Abiertas.Clear();
			Salido = false;
		}

		private static IEnumerable<Component> Vivos()
		{
			return objetos.Where(o => !o.destruido).SelectMany(o => o.componentes);
		}

		// Unity calls its messages by name, public or not.
		internal static void Llamar(Component componente, string nombre)
		{
			Type tipo = componente.GetType();
			if (!metodos.TryGetValue((tipo, nombre), out MethodInfo metodo))
			{
				for (Type t = tipo; metodo == null && t != null; t = t.BaseType)
					metodo = t.GetMethod(nombre, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
				metodos[(tipo, nombre)] = metodo;
			}
			try
			{
				metodo?.Invoke(componente, null);
			}
			catch (TargetInvocationException e)
			{
				Error(e.InnerException);
			}
		}

		// As in Unity, an error is logged and the frame goes on; the host and the tests can read them.
		internal static void Error(Exception e)
		{
			Errores.Add(e);
			Debug.LogError(e);
		}
	}
}
