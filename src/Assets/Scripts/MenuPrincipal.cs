/*
 * Holds the five section GUIs and draws only the one selected by actualActiveButton. Each section
 * is drawn inside a full-screen GUI.Window with its own id, from 0 to 4, and the section's MyOnGUI
 * is the window function. ActivarMenu marks the menu active and selects the Urano section through
 * MainInterface.
 */
using UnityEngine;

public class MenuPrincipal : MonoBehaviour {
	public MenuInferior.ActiveButtons actualActiveButton;
	/// <summary>
	/// Covers the reference screen size at the origin.
	/// </summary>
	public Rect posicion_ventana = new Rect(0, 0, ControlGeneral.originalWidth, ControlGeneral.originalHeight);

	public GUIUltimasNovedades ultimasNovedades;
	public GUICalendario calendario;
	public GUIEquipos equipos;
	public GUIUltimasNoticias ultimasNoticias;
	public GUIEntradas entradas;

	private bool activo;

	public bool IsActiveMenu(){
		return activo;
	}

	public void ActivarMenu(){
		activo = true;
		ControlGeneral.instance.mainInterface.ChangeFooterMenu_Urano();
	}

	public void MyOnGUI(){
		// Since equipos equals cup, selecting equipos shows window 2.
		switch(actualActiveButton){
		case MenuInferior.ActiveButtons.urano:
			GUI.Window(0, posicion_ventana, ultimasNovedades.MyOnGUI, string.Empty);
			break;
		case MenuInferior.ActiveButtons.calendar:
			GUI.Window(1, posicion_ventana, calendario.MyOnGUI, string.Empty);
			break;
		case MenuInferior.ActiveButtons.cup:
			GUI.Window(2, posicion_ventana, equipos.MyOnGUI, string.Empty);
			break;
		case MenuInferior.ActiveButtons.news:
			GUI.Window(3, posicion_ventana, ultimasNoticias.MyOnGUI, string.Empty);
			break;
		case MenuInferior.ActiveButtons.tickets:
			GUI.Window(4, posicion_ventana, entradas.MyOnGUI, string.Empty);
			break;
		}
	}
}
