/*
 * Draws the five footer buttons. Each one is a selected or unselected background plus an "on" or
 * normal icon, placed at the rect indexed by its enum value. An invisible button laid over the art
 * catches the click. A click sends the named message to the MainInterface GameObject, which
 * switches the section.
 */
using UnityEngine;

public class MenuInferior : MonoBehaviour {
	public enum ActiveButtons{
		urano,
		calendar,
		cup,
		news,
		tickets,
		/// <summary>
		/// An alias with the value 2: equipos and cup use the same slot and compare equal.
		/// </summary>
		equipos = cup
	}

	/// <summary>
	/// Indexed by the enum values 0 to 4, so it must hold at least five rects.
	/// </summary>
	public Rect[] posicionBotones = new Rect[5];

	public void MyOnGUI(MainInterface mi, ActiveButtons active){
		// Urano passes the same image for both states, so its icon does not change when it is
		// selected.
		Boton(mi, ActiveButtons.urano, active, Recursos_Buttons.Atlas.menuUranoNormal, Recursos_Buttons.Atlas.menuUranoNormal, "ChangeFooterMenu_Urano");
		Boton(mi, ActiveButtons.calendar, active, Recursos_Buttons.Atlas.calendarIconNormal, Recursos_Buttons.Atlas.calendarIconOn, "ChangeFooterMenu_Calendar");
		Boton(mi, ActiveButtons.cup, active, Recursos_Buttons.Atlas.cupIconNormal, Recursos_Buttons.Atlas.cupIconOn, "ChangeFooterMenu_Cup");
		Boton(mi, ActiveButtons.news, active, Recursos_Buttons.Atlas.newsIconNormal, Recursos_Buttons.Atlas.newsIconOn, "ChangeFooterMenu_News");
		Boton(mi, ActiveButtons.tickets, active, Recursos_Buttons.Atlas.ticketIconNormal, Recursos_Buttons.Atlas.ticketIconOn, "ChangeFooterMenu_Ticket");
	}

	private void Boton(MainInterface mi, ActiveButtons boton, ActiveButtons active, Recursos_Buttons.Atlas iconNormal, Recursos_Buttons.Atlas iconOn, string metodo){
		Rect posicion = posicionBotones[(int)boton];
		GUI.DrawTexture(posicion, mi.recursosButtons.LoadResource(boton == active ? Recursos_Buttons.Atlas.menuSelectedButton : Recursos_Buttons.Atlas.menuNoSelectedButton));
		GUI.DrawTexture(posicion, mi.recursosButtons.LoadResource(boton == active ? iconOn : iconNormal));
		// Empty and drawn after the textures, so the art stays visible and this only catches the
		// press.
		if(GUI.Button(posicion, string.Empty, "EstiloEnBlanco")){
			// Unity's SendMessage calls the method of that name on each component of the
			// GameObject that has one.
			mi.gameObject.SendMessage(metodo);
		}
	}
}
