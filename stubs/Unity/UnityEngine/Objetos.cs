// Stand-in of the Unity engine (a whole engine is not rebuilt): objects, components and coroutines, only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		public string name { get; set; } = string.Empty;
		internal bool destruido;

		/// <summary>
		/// Unity destroys at the end of the frame and also calls OnDestroy; this stub sets the mark
		/// at once and calls only OnDisable, and only when a GameObject is given.
		/// </summary>
		public static void Destroy(Object objeto)
		{
			GameObject go = objeto as GameObject;
			if (go != null && !go.destruido)
			{
				foreach (Component c in go.componentes) Reproductor.Llamar(c, "OnDisable");
			}
			objeto.destruido = true;
		}

		/// <summary>
		/// This is empty here, unlike Unity, where it keeps the object across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object objeto) { }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> componentes = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			Reproductor.objetos.Add(this);
		}

		// As Unity: the component is on its object before Awake and OnEnable, and its public arrays are never null.
		public T AddComponent<T>() where T : Component, new()
		{
			T componente = new T();
			componente.gameObject = this;
			foreach (var campo in typeof(T).GetFields())
			{
				if (campo.FieldType.IsArray && campo.GetValue(componente) == null)
					campo.SetValue(componente, Array.CreateInstance(campo.FieldType.GetElementType(), 0));
			}
			componentes.Add(componente);
			Reproductor.Llamar(componente, "Awake");
			Reproductor.Llamar(componente, "OnEnable");
			return componente;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in componentes)
			{
				if (c is T t) return t;
			}
			return null;
		}

		/// <summary>
		/// A component without the method is skipped silently, while Unity by default logs an error
		/// when no receiver is found.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in componentes.ToArray()) Reproductor.Llamar(c, methodName);
		}
	}

	public class Component : Object
	{
		internal bool iniciado;
		private GameObject objeto;

		public GameObject gameObject
		{
			get { return objeto; }
			internal set { objeto = value; name = value.name; }
		}
	}

	public class MonoBehaviour : Component
	{
		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine rutina = new Coroutine(this, routine);
			Reproductor.rutinas.Add(rutina);
			rutina.Avanzar();
			return rutina;
		}
	}

	// A null resumes next frame, a WWW when its download has ended, an IEnumerator or a Coroutine when it has finished.
	public sealed class Coroutine
	{
		internal readonly MonoBehaviour dueno;
		private readonly IEnumerator rutina;
		private object espera;
		internal bool terminada;

		internal Coroutine(MonoBehaviour dueno, IEnumerator rutina)
		{
			this.dueno = dueno;
			this.rutina = rutina;
		}

		internal void Avanzar()
		{
			if (terminada || (espera is WWW www && !www.isDone) || (espera is Coroutine c && !c.terminada)) return;
			try
			{
				terminada = !rutina.MoveNext();
			}
			catch (Exception e)
			{
				terminada = true;
				Reproductor.Error(e);
			}
			espera = terminada ? null : rutina.Current is IEnumerator anidada ? dueno.StartCoroutine(anidada) : rutina.Current;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
