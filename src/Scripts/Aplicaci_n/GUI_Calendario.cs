/*
 * A calendar screen with four levels: the list of events in data.unContent, one event's child
 * items filtered by start day, one child's details, and an event's map. Three indices track which
 * level is open, and -1 means closed. Update runs touch scrolling only on the list levels, and it
 * assigns mi, which MyOnGUI needs. MyOnGUI draws the body, then the header. The header's buttons
 * use SendMessage to reach the Volver* methods and ShowPlanoCalendar, which close or open a level
 * and reset the scroll.
 */
using UnityEngine;
using System;

public class GUICalendario : MonoBehaviour
{
	public Calendario data;
	MainInterface mi;
	/// <summary>
	/// Vertical spacing of each top-level row, used both for the drawn rects and for the reserved
	/// layout space.
	/// </summary>
	public int alturaGeneral = 256;
	public int alturaGeneral_Hijo;

	[Header ("Rectas de calendario")]
	public Rect imageRect;
	public Rect imageTitleRect;
	public Rect iconPosition;
	public Rect iconButtonPosition;
	
	[Header ("Rectas de HIJOS en calendario")]
	public Rect imageRect_Hijo;
	public Rect imageTitleRect_Hijo;
	public Rect iconPosition_Hijo;
	public Rect iconButtonPosition_Hijo;
	public Rect shortLeftArrowRect;
	public Rect shortRightArrowRect;

	[Header ("VALORES de HIJOS en calendario")]
	public int contentSize_Hijo;
	/// <summary>
	/// The distinct start dates of the selected event's children. They are rebuilt on each draw,
	/// and diaIntSeleccionado indexes into them.
	/// </summary>
	public string[] diasEvento;
	int diaIntSeleccionado;

	/// <summary>
	/// Index of the open event, or -1 when the event list is shown.
	/// </summary>
	public int calendarioSeleccionado = -1;
	public int showPlanoCalendar = -1;
	/// <summary>
	/// When empty, every child is listed. Otherwise only the children whose dateEvent_Start equals
	/// this value are listed.
	/// </summary>
	string diaSeleccionado = string.Empty;
	int showingDetails = -1;

	[HideInInspector]
	public Vector2 scrollPosition; 
	
	public void Update(){
		mi = ControlGeneral.instance.mainInterface;
		// Scrolling is fed only on the calendar tab and while no map is open.
		if (mi.menuPrincipal.actualActiveButton == MenuInferior.ActiveButtons.calendar && showPlanoCalendar == -1) {
			scrollPosition = ControlGeneral.instance.ControlVentana(scrollPosition);
		}
	}

	public void MyOnGUI (int windowID)
	{
		// When there is no content, only a placeholder label and the header and menu are drawn.
		if (data.unContent.Length >= 1) {
			GUI.DrawTexture(mi.rectaTotal,mi.recursosInterfaz.generalSecondBackground);

			// A second background covers child details, and also an event without children,
			// because that event shows its own details.
			if(showingDetails != -1 || (calendarioSeleccionado != -1 && data.unContent[calendarioSeleccionado].uNContent_Hijos == null)){
				GUI.DrawTexture (mi.rectaTotal, mi.recursosInterfaz.LoadResource (Recursos_Interfaz.Atlas.background_2));
			}

			if(showPlanoCalendar != -1){
				// showPlanoCalendar holds a copy of calendarioSeleccionado, so the map comes from
				// the selected event.
				mi.vistaDePlano.PlanoShow(data.unContent[calendarioSeleccionado].plano_image);
			}
			else{
				scrollPosition = GUILayout.BeginScrollView(scrollPosition);
				if(showingDetails != -1){
					mi.infoDetails.ShowDetails(data.unContent[calendarioSeleccionado].uNContent_Hijos[showingDetails].zona_image, 
					                           data.unContent[calendarioSeleccionado].uNContent_Hijos[showingDetails].article_title,
					                           data.unContent[calendarioSeleccionado].uNContent_Hijos[showingDetails].article_contentInt,
					                           data.unContent[calendarioSeleccionado].uNContent_Hijos[showingDetails].date_created,
					                           data.unContent[calendarioSeleccionado].uNContent_Hijos[showingDetails].article_ActionButton,
					                           null,
					                           this.gameObject,
					                           "VolverAtrasButtonHijo");
				}
				else{
					GUILayout.BeginVertical();
					if (calendarioSeleccionado == -1) {
						VentanaCalendarioGeneral ();
					} else {
						VentanaCalendarioSeleccionado(calendarioSeleccionado);
					}
					GUILayout.EndVertical();
				}
				GUILayout.EndScrollView();
			}
		} else {
			GUI.Label (mi.rectaTotal, I2.Loc.ScriptLocalization.Get ("FaltaContenido_Calendario"), "EstiloFaltaContenido");
		}
		
		// The header's back button targets the innermost open level: map first, then child
		// details, then event. At the top level there are no buttons. A map icon on the right
		// appears only when the event has a map image.
		if (showPlanoCalendar != -1) {
			mi.cabecera.MyOnGUI (mi, "LoadContent_Calendario", this.gameObject, Icons.iconosEnum.shortLeftArrow_White, Icons.iconosEnum.nulo, "VolverAtrasButtonPlano", string.Empty);
		} else if (showingDetails != -1) {
			mi.cabecera.MyOnGUI (mi, "LoadContent_Calendario", this.gameObject, Icons.iconosEnum.shortLeftArrow_White, Icons.iconosEnum.nulo, "VolverAtrasButtonHijo", string.Empty);
		} else if (calendarioSeleccionado != -1) { 
			if (data.unContent [calendarioSeleccionado].plano_image != null) {
				mi.cabecera.MyOnGUI (mi, "LoadContent_Calendario", this.gameObject, Icons.iconosEnum.shortLeftArrow_White, Icons.iconosEnum.planoCalendar, "VolverAtrasButton", "ShowPlanoCalendar");
			} else {
				mi.cabecera.MyOnGUI (mi, "LoadContent_Calendario", this.gameObject, Icons.iconosEnum.shortLeftArrow_White, Icons.iconosEnum.nulo, "VolverAtrasButton", string.Empty);
			}
		} else{
			mi.cabecera.MyOnGUI (mi, "LoadContent_Calendario", this.gameObject, Icons.iconosEnum.nulo, Icons.iconosEnum.nulo, string.Empty, string.Empty);
		}

		mi.menuInferior.MyOnGUI (mi, mi.menuPrincipal.actualActiveButton);
	}

	void VentanaCalendarioGeneral ()
	{
		int i = 0;

		// This leaves 84 units of space before the first row.
		float posicionYini = 14*6;
		GUILayout.Space (posicionYini);

		for (int j = 0; j < data.unContent.Length; j++) {
			// Rows are drawn at absolute rects inside the scroll view, while GUILayout.Space
			// reserves the same height so the content size matches. For example, with 256 per row,
			// row 2 starts at 84 + 512 = 596.
			Rect posiciones = new Rect (0, posicionYini + (alturaGeneral * i), 0, 0);
			GUI.DrawTexture (Herramientas.SumarRectas(posiciones, imageRect), data.unContent [j].zona_image);	
			GUI.DrawTexture (Herramientas.SumarRectas(posiciones, imageTitleRect), mi.recursosInterfaz.LoadResource (Recursos_Interfaz.Atlas.listarProductos_Title));
			GUI.Label (Herramientas.SumarRectas(posiciones, imageTitleRect), data.unContent [j].article_title.ToUpper (), "Productos_Calendario_Title");
			GUI.Label (Herramientas.SumarRectas(posiciones, imageTitleRect), data.unContent [j].ubicacion.ToUpper (), "Productos_Calendario_Lugar");
			
			GUI.DrawTexture (Herramientas.SumarRectas(posiciones, iconPosition), mi.icons.GetIcon (Icons.iconosEnum.rightArrowBlack));
			
			// Choosing an event resets the scroll and the day filter, so the new event opens with
			// all children shown and its own day list.
			if (GUI.Button (Herramientas.SumarRectas(posiciones, iconButtonPosition), string.Empty, "EstiloEnBlanco")) {
				scrollPosition = new Vector2(0,0);
				ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
				calendarioSeleccionado = j;
				diaIntSeleccionado = 0;
				diasEvento = null;
				diaSeleccionado = string.Empty;
			}
			i++;
			GUILayout.Space (alturaGeneral);
		}

		GUILayout.Space (30*6);
	}

	void VentanaCalendarioSeleccionado (int i)
	{
		// diasEvento comes from the previous draw, so the day selector appears from the second
		// frame after an event is opened.
		if (diasEvento != null && diasEvento.Length > 0) {
			diaSeleccionado = diasEvento [diaIntSeleccionado];

			MyGUI.ShadowLabel (shortLeftArrowRect,diaSeleccionado, "DiaSelecionado_Calendario",1f,new Color32(0,0,0,55));
		
			if (diaIntSeleccionado > 0) {
				GUI.DrawTexture (shortLeftArrowRect, mi.icons.GetIcon (Icons.iconosEnum.shortLeftArrow_White));	
				if (GUI.Button (shortLeftArrowRect,string.Empty,"EstiloEnBlanco")) {
					diaIntSeleccionado--;
				}

			}
			// Splitting "d1|d2|" gives ["d1", "d2", ""], with length 3. The right arrow shows
			// while the index is below 1, so the last real date, at index 1, can be reached but
			// the empty tail cannot.
			if (diaIntSeleccionado < diasEvento.Length - 2) {
				GUI.DrawTexture (shortRightArrowRect, mi.icons.GetIcon (Icons.iconosEnum.shortRightArrow_White));	
				if (GUI.Button (shortRightArrowRect,string.Empty,"EstiloEnBlanco")) {
					diaIntSeleccionado++;
				}
			}
		}
		if(data.unContent[i].uNContent_Hijos != null){
			int hijosCreados = 0;
			string diasBaseEventos = string.Empty;

			float posicionYini = 30*6;
			GUILayout.Space(posicionYini);
			for (int j = 0; j < data.unContent[i].uNContent_Hijos.Length; j++) {
				if (diaSeleccionado == string.Empty || diaSeleccionado == data.unContent[i].uNContent_Hijos [j].dateEvent_Start){
					Rect posiciones = new Rect (0, posicionYini + (alturaGeneral_Hijo * hijosCreados), 0, 0);

					// Even rows get a shaded band, so the rows alternate.
					if(hijosCreados % 2 == 0){
						GUI.DrawTexture (Herramientas.SumarRectas(posiciones, new Rect(0,-20,640,alturaGeneral_Hijo-20)), mi.recursosInterfaz.generalAltSecondBackground);
					}

					MyGUI.ShadowDrawTexture (Herramientas.SumarRectas(posiciones, imageRect_Hijo), data.unContent [i].uNContent_Hijos [j].coloredTexture,5f, data.unContent[i].article_borderColor);
					
					GUI.Label (Herramientas.SumarRectas(posiciones, imageRect_Hijo), data.unContent [i].uNContent_Hijos [j].horario_Start.ToUpper (), "Productos_Calendario_Title_Hijo");
					MyGUI.ShadowLabel (Herramientas.SumarRectas(posiciones, imageRect_Hijo), data.unContent [i].uNContent_Hijos [j].article_title.ToUpper (), "Productos_Calendario_TitleArt_Hijo",1f,new Color32(0,0,0,155));
					
					// The short text is built once: up to 120 characters plus "...", justified to
					// contentSize_Hijo. It is stored on the data so later frames reuse it.
					if (data.unContent [i].uNContent_Hijos [j].article_content_jshort == string.Empty) {
						data.unContent [i].uNContent_Hijos [j].article_content_jshort = Herramientas.Justify(data.unContent [i].uNContent_Hijos [j].article_content.Length > 120 ? data.unContent [i].uNContent_Hijos [j].article_content.Substring (0, 120) + "..." : data.unContent [i].uNContent_Hijos [j].article_content,contentSize_Hijo);
					}
					GUI.Label (Herramientas.SumarRectas(posiciones, imageRect_Hijo), data.unContent [i].uNContent_Hijos [j].article_content_jshort, "Productos_Calendario_TitleCont_Hijo");
					GUI.Label (Herramientas.SumarRectas(posiciones, imageRect_Hijo), data.unContent [i].uNContent_Hijos [j].ubicacion, "Productos_Calendario_TitleUbi_Hijo");
					GUI.DrawTexture (Herramientas.SumarRectas(posiciones, iconPosition_Hijo), mi.icons.GetIcon (Icons.iconosEnum.shortRightArrow_White));
					
					if (GUI.Button (Herramientas.SumarRectas(posiciones, iconButtonPosition_Hijo), string.Empty, "EstiloEnBlanco")) {
						scrollPosition = new Vector2(0,0);
						ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
						showingDetails = j;
					}
					hijosCreados++;
					GUILayout.Space (alturaGeneral_Hijo);
				}
				// Recorrer eventos
				if(!diasBaseEventos.Contains(data.unContent[i].uNContent_Hijos [j].dateEvent_Start)){
					diasBaseEventos += data.unContent[i].uNContent_Hijos [j].dateEvent_Start + "|";
				}
			}
			diasEvento = diasBaseEventos.Split(new char[] {'|'});

			GUILayout.Space(20*6);
		}
		else{
			// An event without children shows its own details, and the back button returns to the
			// list.
			mi.infoDetails.ShowDetails (data.unContent [calendarioSeleccionado].zona_image, 
			                            data.unContent [calendarioSeleccionado].article_title,
			                            data.unContent [calendarioSeleccionado].article_contentInt, 
			                            data.unContent [calendarioSeleccionado].date_created, 
			                            data.unContent [calendarioSeleccionado].article_ActionButton, 
			                            null,
		                                this.gameObject,
		                                "VolverAtrasButton");
		}
	}

	/// <summary>
	/// Each back method is reached by SendMessage from the header button or Escape. It resets the
	/// scroll and touch state only when its level is actually open.
	/// </summary>
	public void VolverAtrasButton(){
		if(calendarioSeleccionado != -1){
			scrollPosition = new Vector2(0,0);
			ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
			calendarioSeleccionado = -1;
		}
	}
	public void VolverAtrasButtonHijo(){
		if(showingDetails != -1){
			scrollPosition = new Vector2(0,0);
			ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
			showingDetails = -1;
		}
	}
	public void VolverAtrasButtonPlano(){
		if(showPlanoCalendar != -1){
			scrollPosition = new Vector2(0,0);
			ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
			showPlanoCalendar = -1;
		}
	}
	public void ShowPlanoCalendar(){
		showPlanoCalendar = calendarioSeleccionado;
	}
	/// <summary>
	/// This returns to the top-level list. The scroll position and the day filter are left
	/// unchanged.
	/// </summary>
	public void ResetShowData(){
		showingDetails = -1;
		calendarioSeleccionado = -1;
		showPlanoCalendar = -1;
	}
}
