/*
 * Gathers shared helpers: Consola writes debug messages to the Unity log and appends them to one
 * PlayerPrefs string, and Herramientas holds the separators used to split server data, plus small
 * color, rectangle and text-wrapping utilities. Consola builds each stored entry from
 * Herramientas.separadorContenidoLOG and saltoLinea. Herramientas.LateAwake empties the same
 * PlayerPrefs key, so the stored record only covers messages logged after that call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;

public class Consola : MonoBehaviour {
	#region VARIABLES
    /// <summary>
    /// Each log method runs only when this master switch and its own level flag are both true, and
    /// all four start false.
    /// </summary>
    private static bool consolaActiva = false;
    private static bool log = false;
    private static bool logWarning = false;
	private static bool logError = false;

	private static string logIdentifier = "{L}";
	private static string warningIdentifier = "W";
	private static string errorIdentifier = "E";
    #endregion

    #region CONSTRUCTORES
    #endregion

    #region PROPIEDADES
    #endregion

    #region METODOS
    /// <summary>
    /// Each call appends a newline, the level tag and the full message to the stored record, so the
    /// record grows by one tagged block per call.
    /// </summary>
    public static void Log(GameObject objeto, string metodo, string texto)
    {
        if (consolaActiva && log){
			string textoResultante = "Debug creado por el objeto " + objeto + " desde el metodo " + metodo + " y dice: " + Herramientas.saltoLinea + texto;
            Debug.Log(textoResultante);
           	PlayerPrefs.SetString("RegistroConsola", PlayerPrefs.GetString("RegistroConsola") + Herramientas.separadorContenidoLOG + logIdentifier + textoResultante);
		}
    }

    public static void LogWarning(GameObject objeto, string metodo, string texto)
    {
        if (consolaActiva && logWarning){
            string textoResultante = "Debug WARNING creado por el objeto " + objeto + " desde el metodo " + metodo + " y dice: " + Herramientas.saltoLinea + texto;
            Debug.LogWarning(textoResultante);
            PlayerPrefs.SetString("RegistroConsola", PlayerPrefs.GetString("RegistroConsola") + Herramientas.separadorContenidoLOG + warningIdentifier + textoResultante);
		}
    }

    public static void LogError(GameObject objeto, string metodo, string texto)
    {
        if (consolaActiva && logError){
			string textoResultante = "Debug ERROR creado por el objeto " + objeto + " desde el metodo " + metodo + " y dice: " + Herramientas.saltoLinea + texto;
            Debug.LogError(textoResultante);
            PlayerPrefs.SetString("RegistroConsola", PlayerPrefs.GetString("RegistroConsola") + Herramientas.separadorContenidoLOG + errorIdentifier + textoResultante);
		}
    }
    #endregion
}

public static class Herramientas
{
	#region VARIABLES
	public const char separadorContenidoGeneral = '^';
	public const char separadorDBFormulario = '|';
	public const char separadorTipoCalendario = '`';
	public const char separadorIngredientes = '~';
	public const string separadorContenidoLOG = "\n";
	public const string saltoLinea = "\n";
	#endregion

	#region METODOS
	/// <summary>
	/// Trims any leading '#', then reads three two-digit hex pairs as red, green and blue, with
	/// alpha fixed at 255: "#FF8000" gives (255,128,0,255). Fewer than six digits makes Substring
	/// throw, and any digits past the sixth are ignored.
	/// </summary>
	public static Color32 HexToColor(string hex)
	{
		hex = hex.TrimStart('#');
		return new Color32(System.Convert.ToByte(hex.Substring(0, 2), 16), System.Convert.ToByte(hex.Substring(2, 2), 16), System.Convert.ToByte(hex.Substring(4, 2), 16), 255);
	}

	/// <summary>
	/// Adds the two rectangles component by component, so width and height are summed as well as
	/// position.
	/// </summary>
	public static Rect SumarRectas(Rect a, Rect b)
	{
		return new Rect(a.x + b.x, a.y + b.y, a.width + b.width, a.height + b.height);
	}

	/// <summary>
	/// Greedy word wrap: the text is split on spaces, with empty entries dropped, and a word starts
	/// a new line when a space plus the word would pass the limit. With a limit of 10, "hola mundo
	/// grande" gives "hola mundo" (4+1+5=10, allowed) and then a break before "grande". A word
	/// longer than the limit still sits alone on its line, and empty input returns an empty string.
	/// </summary>
	public static string Justify(string texto, int caracteresPorLinea)
	{
		StringBuilder justificado = new StringBuilder();
		int largoLinea = 0;
		foreach (string palabra in texto.Split(new char[] {' '}, System.StringSplitOptions.RemoveEmptyEntries))
		{
			if (largoLinea > 0 && largoLinea + 1 + palabra.Length > caracteresPorLinea)
			{
				justificado.Append(saltoLinea);
				largoLinea = 0;
			}
			else if (largoLinea > 0)
			{
				justificado.Append(' ');
				largoLinea++;
			}
			justificado.Append(palabra);
			largoLinea += palabra.Length;
		}
		return justificado.ToString();
	}

	public static void LateAwake()
	{
		// Resets the stored record that the Consola methods keep appending to.
		PlayerPrefs.SetString("RegistroConsola", string.Empty);
	}
	#endregion
}
