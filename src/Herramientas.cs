using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Text;

public class Consola : MonoBehaviour {
	#region VARIABLES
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
