/*
 * Holds the references to the menu and resource components and drives the immediate-mode GUI each
 * frame. IniciarInterfaz prepares the icons and the extra background textures. OnGUI then draws
 * only the menus that report themselves active. The ChangeFooterMenu methods switch which
 * main-menu section is shown.
 */
using UnityEngine;
using TexturePacker;

public class MainInterface : MonoBehaviour {
	[HideInInspector]
	public Rect rectaTotal = new Rect(0, 0,ControlGeneral.originalWidth,ControlGeneral.originalHeight);
	
	public Icons icons;
	public Recursos_Interfaz recursosInterfaz;
	public Recursos_Buttons recursosButtons;

	public static bool keyBackOn;

	public LoginMenu loginMenu;
	public MenuPrincipal menuPrincipal;
	public MenuInferior menuInferior;
	public Cabeceras cabecera;
	public LoadContent loadContent;
	public InfoDetails infoDetails;
	public ShowTickets showTickets;

	public VistaDePlano vistaDePlano;
	
	public Texture2D whiteEmpty;
	public GUISkin skinGeneral;
	public static float originalWidth = 640f;

	public void IniciarInterfaz(){
		icons.Iniciar();
		recursosInterfaz.TexturasComplementarias();
	}

	void Update () {
		// Releasing Escape clears the shared back-key flag.
		if(Input.GetKeyUp(KeyCode.Escape)){
			keyBackOn = false;
		}
	}

	void OnGUI () {
		// Every menu draws through the scaling matrix and skin set here, so they must be set
		// before any menu draws.
		GUI.matrix = ControlGeneral.matrix;
		GUI.skin = skinGeneral;

		// Menus are drawn in this order, so a later active menu paints over an earlier one.
		if(loginMenu.IsActiveMenu()){
			loginMenu.MyOnGUI();
		}

		if(menuPrincipal.IsActiveMenu()){
			menuPrincipal.MyOnGUI();
		}

		if(loadContent.IsActiveMenu()){
			loadContent.MyOnGUI();
		}
	}

	/// <summary>
	/// Each footer switch also scrolls the chosen section back to the top and resets its shown
	/// data, so reopening a section starts fresh.
	/// </summary>
	public void ChangeFooterMenu_Cup(){
		menuPrincipal.actualActiveButton = MenuInferior.ActiveButtons.cup;
		menuPrincipal.equipos.scrollPosition = new Vector2(0f,0f);
		menuPrincipal.equipos.ResetShowData();
	}
	
	public void ChangeFooterMenu_Calendar(){
		menuPrincipal.actualActiveButton = MenuInferior.ActiveButtons.calendar;
		menuPrincipal.calendario.scrollPosition = new Vector2(0f,0f);
		menuPrincipal.calendario.ResetShowData();
	}
	
	public void ChangeFooterMenu_News(){
		menuPrincipal.actualActiveButton = MenuInferior.ActiveButtons.news;
		menuPrincipal.ultimasNoticias.scrollPosition = new Vector2(0f,0f);
		menuPrincipal.ultimasNoticias.ResetShowData();
	}
	
	public void ChangeFooterMenu_Ticket(){
		menuPrincipal.actualActiveButton = MenuInferior.ActiveButtons.tickets;
		menuPrincipal.entradas.scrollPosition = new Vector2(0f,0f);
		menuPrincipal.entradas.ResetShowData();
	}
	
	public void ChangeFooterMenu_Urano(){
		menuPrincipal.actualActiveButton = MenuInferior.ActiveButtons.urano;
		menuPrincipal.ultimasNovedades.scrollPosition = new Vector2(0f,0f);
		menuPrincipal.ultimasNovedades.ResetShowData();
	}
}
