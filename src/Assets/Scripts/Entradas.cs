/*
 * Turns a delimited text payload into ticket records and fetches each ticket's QR image in the
 * background. GenerarContenido fills unContent and adds each record's progress share to the
 * loading screen's porcentajeLoading. It also starts one DescargarImagenes coroutine per record.
 * Those coroutines write back into unContent by index and update the two counters that
 * ImagenesCargadas compares.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ExtendingAPI;

public class Entradas : MonoBehaviour {

	int imagenesEnCarga;
	int imagenesCargadas;


	public UNContent[] unContent;

	[Serializable]
	public class UNContent{
		public string publicName = string.Empty;
		public string entrada_title = string.Empty;
		public string entrada_codigo = string.Empty;
		public string entrada_fechaEvento = string.Empty;
		public string entrada_estado = string.Empty;
		public string evento_direccion = string.Empty;
		public string evento_direccionFisica = string.Empty;
		public string entrada_precio = string.Empty;
		public string evento_horarios = string.Empty;
		public string evento_general = string.Empty;
		public Texture2D entrada_QRcode;
		public Color32 entrada_borderColor;
	}

	//Generadores del objeto
	public IEnumerator GenerarContenido(string data, float porcentajeDeCarga){

		string[] entradas = data.Split(Herramientas.separadorContenidoGeneral);
		// The last piece after splitting is not turned into a record, so N records need N+1
		// pieces. One piece or fewer counts as empty, and the whole share is added at once.
		if(entradas.Length > 1){
			unContent = new UNContent[entradas.Length - 1];
			// Each record's share is split in half: one half is added right away below, the other
			// when its image download ends. For example, a share of 30 over 3 records gives 10
			// each: 5 now and 5 later.
			float porcentajeIndividual = porcentajeDeCarga / unContent.Length;
			for (int i = 0; i < unContent.Length; i++) {
				
				// Fields are read by position up to index 10, so a record with fewer than 11
				// fields throws and stops the loop.
				string[] coleccion = entradas[i].Split(Herramientas.separadorDBFormulario);

				unContent[i] = new UNContent();
				unContent[i].entrada_title = coleccion[1];
				unContent[i].entrada_codigo = coleccion[0];
				unContent[i].entrada_estado = coleccion[2];
				unContent[i].entrada_fechaEvento = coleccion[3];
				unContent[i].evento_direccion = coleccion[4];
				unContent[i].evento_direccionFisica = coleccion[10];
				unContent[i].evento_general = coleccion[7];
				unContent[i].entrada_precio = coleccion[8];
				unContent[i].evento_horarios = coleccion[9];
				unContent[i].entrada_borderColor = Herramientas.HexToColor(coleccion[5]);

				unContent[i].publicName = unContent[i].entrada_codigo + " - " + unContent[i].entrada_title;

				StartCoroutine(DescargarImagenes(i,coleccion[6],porcentajeIndividual/2,0));
				ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeIndividual/2;
			}
		}else{
			Consola.LogError(gameObject,"GenerarContenido","Se ha devuelto un valor vacío al buscar contenido de las Ultimas Novedades");
			ControlGeneral.instance.mainInterface.loadContent.porcentajeLoading += porcentajeDeCarga;
		}
		
		// Set as soon as every download has been started, not when they finish; ImagenesCargadas
		// tells when the images are done.
		ControlGeneral.instance.mainInterface.loadContent.entradasD = true;
		yield return null;
	}
	
	public IEnumerator DescargarImagenes(int i, string url,float porcentajeCarga, int vecesRepetido){
		imagenesEnCarga++;
		Texture2D mainTexture = new Texture2D (4, 4, TextureFormat.RGBA32, false);
		WWW www = new WWW (url);
		yield return www;
		// On failure, waits the configured real-time delay, then either retries with the attempt
		// count raised or gives up. With a limit of 3, attempts run with counts 0 to 3, so the
		// fourth failure is final.
		if (www.error != null){
			yield return ControlGeneral.instance.WaitForRealSeconds(ControlGeneral.instance.controlDB.tiempo_entre_consultas);
			if(vecesRepetido < ControlGeneral.instance.controlDB.limiteRepeticionesProceso){
				// Undone here because the restarted coroutine counts itself again before its first
				// yield, keeping one pending count per image.
				imagenesEnCarga--;
				StartCoroutine(DescargarImagenes(i,url,porcentajeCarga,(vecesRepetido + 1)));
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
			unContent[i].entrada_QRcode = mainTexture;
			www.Dispose();
		}
	}

	/// <summary>
	/// True once every started download has succeeded or been given up, and also when none were
	/// started, since 0 &gt;= 0.
	/// </summary>
	public bool ImagenesCargadas(){
		if(imagenesCargadas >= imagenesEnCarga){
			return true;
		}
		return false;
	}
}
