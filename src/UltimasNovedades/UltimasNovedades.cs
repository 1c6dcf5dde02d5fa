/*
 * Parses a '^'-separated list of notice rows, each split on '|', into the unContent array. Each
 * row gets a border color from a hex field and a notification type from an integer field, and one
 * image download starts per row. Parsing adds to the shared loading percentage and sets
 * ultimasNovedadesD in one coroutine step. Downloads retry on error and update the two counters
 * that ImagenesCargadas compares.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.Networking;

public class UltimasNovedades : MonoBehaviour {
    /// <summary>
    /// Parsed from an integer field by declaration order: 0 is ninguno, 1 especial, 2 oferta and 3
    /// novedoso.
    /// </summary>
    public enum NotificacionesEspeciales
    {
        ninguno, especial, oferta, novedoso
    }
	#region VARIABLES	
	[System.Serializable]
	public class UNContent
    {
        public Texture2D article_image;

        public string publicName = string.Empty;
		public int idUnico = -1;
		public string article_title = string.Empty;
		public string article_content = string.Empty;        
		public string article_contentInt = string.Empty;
		public string article_ActionButton = string.Empty;
        public Color32 article_borderColor;
        public NotificacionesEspeciales notificacionesEsp;

    }
	public UNContent[] unContent;

    /// <summary>
    /// imagenesEnCarga goes up on each image's first attempt, and imagenesCargadas on its success
    /// or final failure.
    /// </summary>
    public int imagenesEnCarga;
    public int imagenesCargadas;
	#endregion
	
	#region CONSTRUCTORES
	#endregion
	
	#region PROPIEDADES
	#endregion
	
	#region METODOS
    /// <summary>
    /// Todo el contenido obtenido luego será procesado y guardado bien separado por variables que luego contendrán las respectivas listas
    /// </summary>
    public IEnumerator GenerarContenido(string data, float porcentajeDeCarga)
    {
 		// The last split element is skipped, so the data is expected to end with '^'. One element
 		// or fewer counts as empty content.
 		string[] ultimasNovedades = data.Split(Herramientas.separadorContenidoGeneral);

		if(ultimasNovedades.Length > 1)
 		{
			unContent = new UNContent[ultimasNovedades.Length - 1];

	        // Each row's share is halved: one half is added in the loop, the other when its image
	        // ends. With 12 and three rows, each row adds 2 now and 2 later.
	        float porcentajePorCarga = porcentajeDeCarga / unContent.Length;
			
			for (int i = 0; i < unContent.Length; i++) 
			{
				// Fields by position, at least eight needed: 0 is the integer id, 1 the title, 2
				// the content, 3 the image URL, 4 the hex border color, 5 the action button text,
				// 6 the notification type and 7 contentInt.
				string[] unData = ultimasNovedades[i].Split(Herramientas.separadorDBFormulario);

				unContent[i] = new UNContent ();
				unContent [i].idUnico = int.Parse(unData [0]);
				unContent [i].article_title = unData [1];
				unContent [i].article_content = unData [2];
				unContent [i].article_contentInt = unData [7];
                unContent [i].publicName = unContent [i].idUnico + " - " + unContent [i].article_title;
                // HexToColor needs at least six hex digits after an optional '#', or it throws.
                unContent[i].article_borderColor = Herramientas.HexToColor(unData[4]);
                unContent[i].article_ActionButton = unData[5];
                // int.Parse throws on non-numeric text. The cast does not reject integers outside
                // 0-3, which give an enum value with no declared name.
                unContent[i].notificacionesEsp = (NotificacionesEspeciales)int.Parse(unData[6]);

                StartCoroutine(DescargarImagenes(i, unData[3], porcentajePorCarga /  2, 0));

                ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += (porcentajePorCarga / 2);
			} 
 		}
 		else
 		{
 			Consola.LogError(this.gameObject, "GenerarContenido", "Se ha devuelto un valor vacío al buscar contenido de las Ultimas Novedades");          
            
            ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeDeCarga; 
 		}

        // Set while image coroutines may still be running; use ImagenesCargadas to know when they
        // have ended.
        ControlGeneral.instance.mainInterface.loadContent.ultimasNovedadesD = true;

        yield return null;
    }

    /// <summary>
    /// A retry waits tiempo_entre_consultas and then launches a new coroutine with vecesRepetido +
    /// 1, up to limiteRepeticionesProceso. Only success or the final failure adds progress and
    /// counts the image as done.
    /// </summary>
    public IEnumerator DescargarImagenes(int i, string url, float porcentajeCarga, int vecesRepetido)
    {
        if (vecesRepetido == 0)
            this.imagenesEnCarga++;

        // LoadImageIntoTexture replaces this texture's size and pixels with those of the
        // downloaded image.
        Texture2D mainTexture = new Texture2D(4, 4, TextureFormat.ARGB32, false);

        WWW www = new WWW(url);

        yield return www;

        if (www.error != null)
        {
            yield return ControlGeneral.instance.WaitForRealSeconds(ControlGeneral.instance.controlDB.tiempo_entre_consultas);

            if (vecesRepetido < ControlGeneral.instance.controlDB.limiteRepeticionesProceso)
            {
                StartCoroutine(DescargarImagenes(i, url, porcentajeCarga, vecesRepetido + 1));
            }
            else
            {
                ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeCarga;
                this.imagenesCargadas++;
                Consola.LogError(this.gameObject, "DescargarImagenes", "IMAGE ERROR: Tras fallar varias veces al procesar la imagen, se ha definido como erronea y no se ha descargado" + "\nImágen con i = \"" + i + "\" con el error " + www.error);
                www.Dispose();
            }
        }
        else
        {
            www.LoadImageIntoTexture(mainTexture);
            ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeCarga;	
            this.imagenesCargadas++;

            unContent[i].article_image = mainTexture;

            www.Dispose();
        }        
    }

    /// <summary>
    /// Both counters start at zero, so this is also true before any download has started.
    /// </summary>
    public bool ImagenesCargadas()
    {
        if (this.imagenesCargadas >= this.imagenesEnCarga)
            return true;
        else
            return false;
    }
	#endregion
}
