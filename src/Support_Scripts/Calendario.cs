/*
 * Parses a delimited calendar payload into event records, each either a single event or a parent
 * holding child events. Zone, plan and child images are downloaded in background coroutines.
 * GenerarContenido builds unContent, handling a record's children before its own fields, and
 * spreads each record's loading share over direct increments and download completions.
 * DescargarImagenes stores each finished texture by index and image kind. ImagenesCargadas reports
 * when all downloads have ended.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ExtendingAPI;

public class Calendario : MonoBehaviour {

	int imagenesEnCarga;
	int imagenesCargadas;

	public UNContent[] unContent;
	public enum NotificacionesEspeciales{
			ninguno,
			prontoSeCelebra,
			destacado,
			yaTerminado
	}
	/// <summary>
	/// Tells DescargarImagenes which field of which record receives a downloaded texture.
	/// </summary>
	public enum TipoImageEnter{
			zona_image,
			plano_image,
			zona_image_child
	}
	public enum TipoCalendario{
			unico,
			padre
	}

	[Serializable]
	public class UNContent{
		public string publicName = string.Empty;
		public int idUnico = -1;
		public string article_title = string.Empty;
		public string article_content = string.Empty;
		public string article_contentInt = string.Empty;
		public TipoCalendario tipoCalendario;
		public Texture2D zona_image;
		public Texture2D plano_image;
		public Color32 article_borderColor;
		public NotificacionesEspeciales notificacionesEsp;
		
		public string date_created = string.Empty;
		public string dateEvent_Start = string.Empty;
		public string dateEvent_End = string.Empty;
		public string horario_Start = string.Empty;
		public string ubicacion = string.Empty;
		public string article_ActionButton = string.Empty;
		
		[Serializable]
		public class UNContent_Hijos{
			public string publicName = string.Empty;
			/// <summary>
			/// Stays -1 when the child's first field is empty or reading it fails.
			/// </summary>
			public int idUnico = -1;
			public string article_title = string.Empty;
			public string article_content = string.Empty;
			public string article_contentInt = string.Empty;
			public string article_content_jshort = string.Empty;
			public Texture2D coloredTexture;
			public Texture2D zona_image;
			public Color32 article_borderColor;
			public NotificacionesEspeciales notificacionesEsp;
			
			public string date_created = string.Empty;
			public string dateEvent_Start = string.Empty;
			public string dateEvent_End = string.Empty;
			public string horario_Start = string.Empty;
			public string ubicacion = string.Empty;
			public string article_ActionButton = string.Empty;
		}
		public UNContent_Hijos[] uNContent_Hijos;
	}

	//Generadores del objeto
	public IEnumerator GenerarContenido(string data, float porcentajeDeCarga){
		
		string[] calendario = data.Split(Herramientas.separadorContenidoGeneral);
		// The last piece is not a record, so one piece or fewer is treated as empty and the whole
		// share is added at once.
		if(calendario.Length > 1){
			unContent = new UNContent[calendario.Length - 1];
			float porcentajeIndividual = porcentajeDeCarga / unContent.Length;
			float porcentajeInterno = 0;
			for (int i = 0; i < unContent.Length; i++) {
				
				// Piece 0 holds the event's own fields; piece 1 holds its children, or the text
				// NULL for a standalone event.
				string[] coleccion = calendario[i].Split(Herramientas.separadorTipoCalendario);
				unContent[i] = new UNContent();
				
				if(coleccion[1] == "NULL"){
					unContent[i].tipoCalendario = TipoCalendario.unico;
					// A standalone event splits its share in three: zone image, plan image and the
					// fixed increment at the end of the loop body. A share of 12 gives 4 each.
					porcentajeInterno = porcentajeIndividual/3;
				}else{
					unContent[i].tipoCalendario = TipoCalendario.padre;
					string[] calendarios_Hijos = coleccion[1].Split(Herramientas.separadorIngredientes);
					
					unContent[i].uNContent_Hijos = new UNContent.UNContent_Hijos[calendarios_Hijos.Length - 1];
					// A parent splits its share in four, with the fourth spread across its
					// children. With a share of 12 and 2 children, each quarter is 3 and each
					// child gets 1.5: 0.75 on its image and 0.75 added directly.
					porcentajeInterno = porcentajeIndividual/4;
					float porcentajeFInterno = porcentajeInterno/unContent[i].uNContent_Hijos.Length;
					for (int i2 = 0; i2 < unContent[i].uNContent_Hijos.Length; i2++) {
						string[] hijos_detalles = calendarios_Hijos[i2].Split(Herramientas.separadorDBFormulario);
						unContent[i].uNContent_Hijos[i2] = new UNContent.UNContent_Hijos();
						// A failure while reading a child, such as too few fields or a non-numeric
						// id, is swallowed. That child is left partly filled or at its defaults,
						// and parsing moves on.
						try{
							if(hijos_detalles[0] != string.Empty){
								unContent[i].uNContent_Hijos[i2].idUnico = int.Parse(hijos_detalles[0]);
								unContent[i].uNContent_Hijos[i2].article_title = hijos_detalles[1];
								unContent[i].uNContent_Hijos[i2].article_content = hijos_detalles[2];
								unContent[i].uNContent_Hijos[i2].article_contentInt = hijos_detalles[12];
								unContent[i].uNContent_Hijos[i2].publicName =  unContent[i].uNContent_Hijos[i2].idUnico.ToString() + " - " + unContent[i].uNContent_Hijos[i2].article_title;
								unContent[i].uNContent_Hijos[i2].article_borderColor = Herramientas.HexToColor(hijos_detalles[3]);
								unContent[i].uNContent_Hijos[i2].coloredTexture = Recursos_Interfaz.GenerateColoredTexture(unContent[i].uNContent_Hijos[i2].article_borderColor);
								unContent[i].uNContent_Hijos[i2].article_ActionButton = hijos_detalles[4];
								// A non-numeric notification falls back to ninguno instead of
								// dropping the child.
								try{
									unContent[i].uNContent_Hijos[i2].notificacionesEsp = (NotificacionesEspeciales)int.Parse(hijos_detalles[5]);
								}catch{
									unContent[i].uNContent_Hijos[i2].notificacionesEsp = NotificacionesEspeciales.ninguno;
								}
								unContent[i].uNContent_Hijos[i2].date_created = hijos_detalles[6];
								unContent[i].uNContent_Hijos[i2].dateEvent_Start = hijos_detalles[7];
								unContent[i].uNContent_Hijos[i2].dateEvent_End = hijos_detalles[8];
								unContent[i].uNContent_Hijos[i2].horario_Start = hijos_detalles[11];
								unContent[i].uNContent_Hijos[i2].ubicacion = hijos_detalles[9];
								
								if(hijos_detalles[10] != string.Empty ){
									StartCoroutine(DescargarImagenes(i,i2,hijos_detalles[10],porcentajeFInterno/2, 0, TipoImageEnter.zona_image_child));
								}else{
									ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeFInterno/2;
								}
							}
						}catch{
							
						}
						// Added for every child, whether or not it parsed.
						ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeFInterno/2;
					}
				}
				
				// The event's own fields are read by position up to index 13 with no guard. Too
				// few fields, or a non-numeric id or notification, throws out of the coroutine and
				// skips later records and the calendarioD flag.
				string[] calendario_detalles = coleccion[0].Split(Herramientas.separadorDBFormulario);
				unContent[i].idUnico = int.Parse(calendario_detalles[0]);
				unContent[i].article_title = calendario_detalles[1];
				unContent[i].article_content = calendario_detalles[2];
				unContent[i].article_contentInt = calendario_detalles[13];
				unContent[i].publicName =  unContent[i].idUnico.ToString() + " - " + unContent[i].article_title;
				unContent[i].article_borderColor = Herramientas.HexToColor(calendario_detalles[3]);
				unContent[i].article_ActionButton = calendario_detalles[4];
				unContent[i].notificacionesEsp = (NotificacionesEspeciales)int.Parse(calendario_detalles[5]);
				unContent[i].date_created = calendario_detalles[6];
				unContent[i].dateEvent_Start = calendario_detalles[7];
				unContent[i].dateEvent_End = calendario_detalles[8];
				unContent[i].horario_Start = calendario_detalles[12];
				unContent[i].ubicacion = calendario_detalles[9];

				// An empty image address adds that image's share at once, so progress still
				// reaches the full share.
				if(calendario_detalles[10] != string.Empty ){
					StartCoroutine(DescargarImagenes(i,-1, calendario_detalles[10],porcentajeInterno, 0, TipoImageEnter.zona_image));
				}else{
					ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeInterno;
				}

				if(calendario_detalles[11] != string.Empty ){
					StartCoroutine(DescargarImagenes(i,-1, calendario_detalles[11],porcentajeInterno, 0, TipoImageEnter.plano_image));
				}else{
					ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeInterno;
				}
				ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeInterno;
			}
		}else{
			Consola.LogError(gameObject,"GenerarContenido","Se ha devuelto un valor vacío al buscar contenido de las Ultimas Novedades");
			ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeDeCarga;
		}
		
		// Set once every download has been started, not when they finish.
		ControlGeneral.instance.mainInterface.loadContent.calendarioD = true;
		yield return null;
	}
	

	
	/// <summary>
	/// i2 is read only for child images; parent images pass -1. Retries and counting work as in the
	/// ticket downloader, with imagenesEnCarga undone before a retry because the restarted
	/// coroutine counts itself again.
	/// </summary>
	public IEnumerator DescargarImagenes(int i, int i2, string url,float porcentajeCarga, int vecesRepetido, TipoImageEnter tipoImageEnter){
		imagenesEnCarga++;
		Texture2D mainTexture = new Texture2D (4, 4, TextureFormat.RGBA32, false);
		WWW www = new WWW (url);
		yield return www;
		if (www.error != null){
			yield return ControlGeneral.instance.WaitForRealSeconds(ControlGeneral.instance.controlDB.tiempo_entre_consultas);
			if(vecesRepetido < ControlGeneral.instance.controlDB.limiteRepeticionesProceso){
				imagenesEnCarga--;
				StartCoroutine(DescargarImagenes(i,i2,url,porcentajeCarga, (vecesRepetido + 1), tipoImageEnter));
			}else{
				ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeCarga;
				imagenesCargadas++;
				Consola.LogError(gameObject,"DescargarImagenes","IMAGE ERROR: Tras fallar varias veces al procesar la imagen, se ha definido como erronea y no se ha descargado\nImágen con i = \"" + i +"\" con el error " + www.error);
				www.Dispose();
			}
		}
		else{
			www.LoadImageIntoTexture(mainTexture);
			ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeCarga;
			imagenesCargadas++;
			// Only a successful download is stored; an image that was given up leaves its field
			// null.
			switch(tipoImageEnter){
				case TipoImageEnter.zona_image:
					unContent[i].zona_image = mainTexture;
					break;
				case TipoImageEnter.plano_image:
					unContent[i].plano_image = mainTexture;
					break;
				case TipoImageEnter.zona_image_child:
					unContent[i].uNContent_Hijos[i2].zona_image = mainTexture;
					break;
			}
			www.Dispose();
		}
	}


	/// <summary>
	/// True when every started download has succeeded or been given up, and also when none were
	/// started.
	/// </summary>
	public bool ImagenesCargadas(){
		if(imagenesCargadas >= imagenesEnCarga){
			return true;
		}
		return false;
	}

}
