// Stand-in of Unity's IMGUI (a renderer is not rebuilt): no pixels are drawn; every call of a frame is recorded, in order, as that frame's screen.
using System.Collections.Generic;

namespace UnityEngine
{
	// One thing drawn on the screen: a label ("texto"), a texture (where it is drawn, when it is given a size), a button ("boton"), a text field ("campo"), a window ("ventana") or a scroll view's position ("desplazamiento").
	public class Elemento
	{
		public string tipo, texto, estilo;
		public Texture2D textura;
		public Rect posicion;
		public int numero;

		public override string ToString()
		{
			string imagen = textura == null ? "(ninguna)" : (textura.name + " " + textura.width + "x" + textura.height).Trim();
			switch (tipo)
			{
			case "textura": return "textura " + imagen + (posicion.width == 0 && posicion.height == 0 ? string.Empty : " en (" + posicion.x + ", " + posicion.y + ", " + posicion.width + ", " + posicion.height + ")");
			case "boton": return "boton " + numero + ": " + (textura != null ? "[" + imagen + "]" : "\"" + texto + "\"") + " (" + estilo + ")";
			case "campo": return "campo " + numero + ": \"" + texto + "\" (" + estilo + ")";
			case "desplazamiento": return "desplazamiento " + texto;
			default: return tipo + " \"" + texto + "\"" + (estilo == null ? string.Empty : " (" + estilo + ")");
			}
		}
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState();

		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { name = other.name; normal.textColor = other.normal.textColor; }

		public static implicit operator GUIStyle(string str) { return (GUI.skin ?? new GUISkin()).GetStyle(str); }
	}

	// The skin's art is missing: it gives a plain style for any name.
	public class GUISkin : Object
	{
		public GUIStyle GetStyle(string styleName) { return new GUIStyle { name = styleName }; }
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Matrix4x4 matrix { get; set; }
		public static GUISkin skin { get; set; }

		internal static List<Elemento> registro = new List<Elemento>();
		internal static int botones, campos, botonPulsado;
		internal static Dictionary<int, string> textosEscritos = new Dictionary<int, string>();

		internal static Elemento Registrar(string tipo, string texto, GUIStyle estilo, Texture2D textura)
		{
			Elemento e = new Elemento { tipo = tipo, texto = texto, estilo = estilo?.name, textura = textura };
			registro.Add(e);
			return e;
		}

		// An empty button is named after what was drawn just before it (in IMGUI the art is drawn under an empty button).
		internal static bool Boton(string texto, Texture2D textura, GUIStyle estilo)
		{
			if (string.IsNullOrEmpty(texto) && textura == null)
			{
				Elemento anterior = registro.FindLast(e => e.tipo == "textura" || e.tipo == "texto");
				texto = anterior?.texto;
				textura = anterior?.textura;
			}
			Elemento boton = Registrar("boton", texto, estilo, textura);
			boton.numero = ++botones;
			return boton.numero == botonPulsado;
		}

		internal static string Campo(string texto, GUIStyle estilo, char mascara)
		{
			int numero = ++campos;
			if (textosEscritos.TryGetValue(numero, out string escrito)) texto = escrito;
			Registrar("campo", mascara == '\0' ? texto : new string(mascara, texto.Length), estilo, null).numero = numero;
			return texto;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Registrar("texto", text, style, null); }
		public static void DrawTexture(Rect position, Texture2D image) { Registrar("textura", null, null, image).posicion = position; }
		public static bool Button(Rect position, string text, GUIStyle style) { return Boton(text, null, style); }
		public static bool Button(Rect position, Texture2D image, GUIStyle style) { return Boton(null, image, style); }
		public static string TextField(Rect position, string text, GUIStyle style) { return Campo(text, style, '\0'); }
		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return Campo(password, style, maskChar); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Registrar("ventana", text, null, null);
			func(id);
			return clientRect;
		}
	}

	// No layout is computed: the layout calls only record what they show.
	public static class GUILayout
	{
		public static void Label(string text, GUIStyle style) { GUI.Registrar("texto", text, style, null); }
		public static void Label(Texture2D image, GUIStyle style) { GUI.Registrar("textura", null, style, image); }
		public static bool Button(string text, GUIStyle style) { return GUI.Boton(text, null, style); }
		public static void Space(float pixels) { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition) { GUI.Registrar("desplazamiento", "(" + scrollPosition.x + ", " + scrollPosition.y + ")", null, null); return scrollPosition; }
		public static void EndScrollView() { }
	}
}
