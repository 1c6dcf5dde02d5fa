/*
 * Parses a '^'-separated list of team rows, each split on '|', into the unContent array. It starts
 * one download coroutine for each non-empty profile or cover image URL. Parsing runs in a single
 * coroutine step, adds to the shared loading percentage and sets equiposD while downloads may
 * still be running. ImagenesCargadas compares two counters so callers can tell when every started
 * image has finished or been abandoned. A failed download waits the configured delay and retries
 * through a new coroutine, up to the configured limit.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking; 

	public class Equipos : MonoBehaviour
	{
        /// <summary>
        /// Assigned to a team's profile or cover texture when that URL field is empty.
        /// </summary>
        public Texture2D defaultImage;

        /// <summary>
        /// Incremented once per image, on its first attempt only, so retries are not counted again.
        /// imagenesCargadas goes up once when that image succeeds or is abandoned.
        /// </summary>
        private int imagenesEnCarga;
        private int imagenesCargadas;

        /// <summary>
        /// Tells DescargarImagenes which UNContent texture receives the downloaded image.
        /// </summary>
        public enum TipoImageEnter
        {
            profileImage,
            coverImage
        }

		#region VARIABLES
		[System.Serializable]
        public class UNContent
        {
            public Texture2D equipo_image;
            public Texture2D equipo_bigImage;

            public string publicName = string.Empty;
            public int idUnico = -1;
            public int idUsuarioUM = -1;
            public string equipo_name = string.Empty;
            public string equipo_descripcion = string.Empty;            
            public string equipo_Abrev = string.Empty;
            public string equipo_Juego = string.Empty;
            public string article_content_jshort = string.Empty;
            public string jugador_LiderEquipo = string.Empty;
            public string jugador_2 = string.Empty;
            public string jugador_3 = string.Empty;
            public string jugador_4 = string.Empty;
            public string jugador_5 = string.Empty;
            public string suplente_1 = string.Empty;
            public string suplente_2 = string.Empty;
            public string suplente_3 = string.Empty;            
			public string equipo_enlace = string.Empty;
        }
        public UNContent[] unContent;
		#endregion

        #region CONSTRUCTORES
        #endregion

        #region PROPIEDADES
        #endregion

        #region METODOS
    public IEnumerator GenerarContenido(string data, float porcentajeDeCarga)
    {
         // The last split element is skipped, so the data is expected to end with '^': "a^b^"
         // gives three elements and two teams. One element or fewer counts as no content.
         string[] equipos = data.Split(Herramientas.separadorContenidoGeneral);

        if (equipos.Length > 1)
        {
            unContent = new UNContent[(equipos.Length - 1)];
            // Each team's share is split into thirds, one per image and one added right away. With
            // 30 and five teams, each team gets 6, added as 2 + 2 + 2.
            float porcentajePorCarga = porcentajeDeCarga / unContent.Length;                      

            for (int i = 0; i < unContent.Length; i++)
            {
                // Fields are read by position, and at least seventeen are needed. Fields 0 and 1
                // are parsed as integers, and int.Parse throws on non-numeric text. Field 5 is the
                // profile URL, 7 the cover URL, 6 the link, 8 the description, and 9 to 16 the
                // players and substitutes.
                string[] equipoData = equipos[i].Split(Herramientas.separadorDBFormulario);                            

                unContent[i] = new UNContent();
                unContent[i].idUnico = int.Parse(equipoData[0]);
                unContent[i].idUsuarioUM = int.Parse(equipoData[1]);
                unContent[i].equipo_name = equipoData[2];
                unContent[i].equipo_descripcion = equipoData[8];
                unContent[i].equipo_Abrev = equipoData[3];
                unContent[i].equipo_Juego = equipoData[4];
                unContent[i].equipo_enlace = equipoData[6];
                unContent[i].publicName = unContent[i].idUnico + " - " + unContent[i].equipo_name;
                unContent[i].jugador_LiderEquipo = equipoData[9];
                unContent[i].jugador_2 = equipoData[10];
                unContent[i].jugador_3 = equipoData[11];
                unContent[i].jugador_4 = equipoData[12];
                unContent[i].jugador_5 = equipoData[13];
                unContent[i].suplente_1 = equipoData[14];
                unContent[i].suplente_2 = equipoData[15];
                unContent[i].suplente_3 = equipoData[16];                

                if (equipoData[5] != string.Empty)
                {                    
                    // StartCoroutine runs the download up to its first yield at once, so
                    // imagenesEnCarga already counts this image when the call returns.
                    StartCoroutine(DescargarImagenes(i, equipoData[5], porcentajePorCarga / 3, 0, TipoImageEnter.profileImage));
                }
                else
                {
                    unContent[i].equipo_image = defaultImage;
                    // No download happens, so this image's third of the progress is added here to
                    // keep the team's total complete.
                    ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += (porcentajePorCarga / 3f);
                }

                if (equipoData[7] != string.Empty)
                {                    
                    StartCoroutine(DescargarImagenes(i, equipoData[7], porcentajePorCarga / 3, 0, TipoImageEnter.coverImage));
                }
                else
                {
                    unContent[i].equipo_bigImage = defaultImage;
                    ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += (porcentajePorCarga / 3f);
                }

                 // Adds the third that is not tied to either image.
                 ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += (porcentajePorCarga / 3f);
            }
        }
        else
        {
            Consola.LogError(this.gameObject, "GenerarContenido", "Se ha devuelto un valor vacío al buscar contenido de las Ultimas Novedades");

             // Adds the whole share at once, so the loading total still advances when there are no
             // teams.
             ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeDeCarga;
        }

        // Set as soon as parsing ends, while images started above may still be downloading.
        ControlGeneral.instance.mainInterface.loadContent.equiposD = true;

        yield return null;
    }

    /// <summary>
    /// Downloads one image into team i. After a failure it launches a new coroutine with
    /// vecesRepetido + 1, until limiteRepeticionesProceso is reached. Progress and imagenesCargadas
    /// change only on success or on the final failure, so each image adds its share once.
    /// </summary>
    public IEnumerator DescargarImagenes(int i, string url, float porcentajeCarga, int vecesRepetido, TipoImageEnter tipoImageEnter)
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
            // Waits in real time before deciding whether to retry.
            yield return ControlGeneral.instance.WaitForRealSeconds(ControlGeneral.instance.controlDB.tiempo_entre_consultas);

            if (vecesRepetido < ControlGeneral.instance.controlDB.limiteRepeticionesProceso)
            {
                StartCoroutine(DescargarImagenes(i, url, porcentajeCarga, vecesRepetido + 1, tipoImageEnter));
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

            switch (tipoImageEnter)
            {
                case TipoImageEnter.profileImage:
                    unContent[i].equipo_image = mainTexture;

                    break;

                case TipoImageEnter.coverImage:
                    unContent[i].equipo_bigImage = mainTexture;

                    break;
            }

            www.Dispose();
        }

    }

    /// <summary>
    /// True when every counted image has finished or been abandoned. Both counters start at zero,
    /// so it is also true before any download has started.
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
