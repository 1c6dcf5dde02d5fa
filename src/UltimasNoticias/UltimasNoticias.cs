/*
 * Turns a '^'-separated list of news rows, each split on '|', into the unContent array and
 * downloads one article image per row in its own coroutine. Parsing adds to the shared loading
 * percentage and sets ultimasNoticiasD in a single coroutine step. The downloads retry on error
 * and update two counters, which ImagenesCargadas compares to report when every image has finished
 * or been abandoned.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
using UnityEngine.Networking;

public class UltimasNoticias : MonoBehaviour {
	[System.Serializable]
	public class UNContent
    {
        public Texture2D article_image;

        public string publicName = string.Empty;
		public int idUnico = -1;
		public string article_title = string.Empty;
		public string article_content = string.Empty;        
		public string article_contentInt = string.Empty;
		public string article_publicDate = string.Empty;
        public string article_content_jshort = string.Empty;
    }
	public UNContent[] unContent;

    private int imagenesEnCarga;
    private int imagenesCargadas;

    /// <summary>
    /// Todo el contenido obtenido luego será procesado y guardado bien separado por variables que luego contendrán las respectivas listas
    /// </summary>
    public IEnumerator GenerarContenido(string data, float porcentajeDeCarga)
    {
 		// The last split element is skipped, so the data is expected to end with '^'. One element
 		// or fewer counts as empty content.
 		string[] ultimasNoticias = data.Split(Herramientas.separadorContenidoGeneral);
		   
 		if(ultimasNoticias.Length > 1)
 		{
			unContent = new UNContent[ultimasNoticias.Length -1];
	        // Each row's share is halved: one half is added now, and the other when its image
	        // finishes or is abandoned. With 20 and four rows, each row adds 2.5 now and 2.5
	        // later.
	        float porcentajePorCarga = porcentajeDeCarga / unContent.Length;

			for (int i = 0; i < unContent.Length; i++) 
			{
				// Fields by position, at least six needed: 0 is the integer id (int.Parse throws
				// on non-numeric text), 1 the title, 2 the content, 3 contentInt, 4 the
				// publication date and 5 the image URL.
				string[] unData = ultimasNoticias[i].Split(Herramientas.separadorDBFormulario);
                                                
				unContent[i] = new UNContent ();
				unContent [i].idUnico = int.Parse(unData [0]);
				unContent [i].article_title = unData [1];
				unContent [i].article_content = unData [2];
				unContent [i].article_contentInt = unData [3];
				unContent [i].article_publicDate = unData [4];
                unContent [i].publicName = unContent [i].idUnico + " - " + unContent [i].article_title;

                // StartCoroutine runs the download up to its first yield, so imagenesEnCarga
                // already includes this image when the loop moves on.
                StartCoroutine(DescargarImagenes(i, unData[5], porcentajePorCarga /  2, 0));

                ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += (porcentajePorCarga / 2);
			}  
 		}
 		else
 		{
 			Consola.LogError(this.gameObject, "GenerarContenido", "Se ha devuelto un valor vacío al buscar contenido de las Ultimas Novedades");          
            
            print(porcentajeDeCarga);
            ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeDeCarga; 
 		}

         // Set before the image coroutines end; ImagenesCargadas tells when they have.
         ControlGeneral.instance.mainInterface.loadContent.ultimasNoticiasD = true;

         yield return null;
    }

    /// <summary>
    /// A retry waits tiempo_entre_consultas and then launches a new coroutine with vecesRepetido +
    /// 1, up to limiteRepeticionesProceso. Only success or the final failure adds progress and
    /// counts the image as done, so each image adds its half once.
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
}
