/*
 * Loads every section of the main menu before showing it. ActivarMenu starts preloading the button
 * images and starts five ControlDB queries; each reply is handed to its section's data component
 * through GenerarContenido. Update then polls each frame until all five done flags are set and
 * every section reports its images loaded, and only then hands over to MenuPrincipal. Meanwhile
 * MyOnGUI draws a progress bar from porcentajeLoading. Nothing in this class sets the five flags
 * or porcentajeLoading, so they must be set from outside for the hand-over to happen.
 */
using UnityEngine;

public class LoadContent : MonoBehaviour {
	public float porcentajeLoading;

	public bool ultimasNovedadesD;
	public bool ultimasNoticiasD;
	public bool calendarioD;
	public bool equiposD;
	public bool entradasD;

	public Rect rectaBarra;
	public Rect rectaPorcentaje;

	private bool activo;

	public bool IsActiveMenu(){
		return activo;
	}

	public void ActivarMenu(){
		// A second call while loading returns here, so the five downloads are not started twice.
		if(activo){
			return;
		}
		activo = true;
		MainInterface mi = ControlGeneral.instance.mainInterface;
		MenuPrincipal mp = mi.menuPrincipal;
		ControlDB controlDB = ControlGeneral.instance.controlDB;
		// PlayerPrefs.GetInt gives 0 for a missing key; with id 7 this is "?usuario=7". It is
		// appended only to the two per-user queries.
		string usuario = "?usuario=" + PlayerPrefs.GetInt("IdUsuario");

		StartCoroutine(mi.recursosButtons.PreCargarImagenes());
		StartCoroutine(controlDB.Consultar("ultimasnovedades", data => StartCoroutine(mp.ultimasNovedades.data.GenerarContenido(data, 0.2f))));
		StartCoroutine(controlDB.Consultar("ultimasnoticias", data => StartCoroutine(mp.ultimasNoticias.data.GenerarContenido(data, 0.2f))));
		StartCoroutine(controlDB.Consultar("calendario", data => StartCoroutine(mp.calendario.data.GenerarContenido(data, 0.2f))));
		StartCoroutine(controlDB.Consultar("equipos" + usuario, data => StartCoroutine(mp.equipos.data.GenerarContenido(data, 0.2f))));
		StartCoroutine(controlDB.Consultar("entradas" + usuario, data => StartCoroutine(mp.entradas.data.GenerarContenido(data, 0.2f))));
	}

	void Update(){
		MenuPrincipal mp = ControlGeneral.instance.mainInterface.menuPrincipal;
		if(activo && ultimasNovedadesD && ultimasNoticiasD && calendarioD && equiposD && entradasD
			&& mp.ultimasNovedades.data.ImagenesCargadas() && mp.ultimasNoticias.data.ImagenesCargadas() && mp.calendario.data.ImagenesCargadas()
			&& mp.equipos.data.ImagenesCargadas() && mp.entradas.data.ImagenesCargadas()){
			// Cleared before activating the main menu so the hand-over runs once and Update stops
			// checking.
			activo = false;
			mp.ActivarMenu();
		}
	}

	public void MyOnGUI(){
		MainInterface mi = ControlGeneral.instance.mainInterface;
		GUI.DrawTexture(mi.rectaTotal, mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.Background));
		GUI.DrawTexture(rectaBarra, mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.LoadingBar_Fixed));
		// The filled part is the bar's width scaled by the clamped fraction; for example, width
		// 400 at 0.35 gives 140, and values above 1 fill the whole bar.
		GUI.DrawTexture(new Rect(rectaBarra.x, rectaBarra.y, rectaBarra.width * Mathf.Clamp01(porcentajeLoading), rectaBarra.height), mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.LoadingBar_Dinamic));
		// The clamped fraction shown as a whole percent, e.g. 0.42 gives "42%" and 1.3 gives
		// "100%".
		GUI.Label(rectaPorcentaje, I2.Loc.ScriptLocalization.Get("LoadContent_Cargando") + " " + Mathf.RoundToInt(Mathf.Clamp01(porcentajeLoading) * 100) + "%", "LoadContent_Porcentaje");
	}
}
