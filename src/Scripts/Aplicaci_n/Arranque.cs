/*
 * Builds the whole scene in code at startup. The ControlGeneral object gets ControlDB, and the
 * MainInterface object gets each interface component, each stored in a MainInterface field. The
 * three resource tables are filled with one entry for each name of their Atlas or icon enum. Each
 * menu section then gets its own GameObject, carrying its GUI component and the data component
 * that the GUI reads through its data field.
 */
using UnityEngine;
using System;

// Lo que contiene la escena: los objetos de la aplicación con sus componentes y referencias.
public static class Arranque
{
	/// <summary>
	/// Unity runs a method with this attribute once at startup, by default after the first scene
	/// has loaded.
	/// </summary>
	[RuntimeInitializeOnLoadMethod]
	static void CrearEscena()
	{
		GameObject general = new GameObject("ControlGeneral");
		ControlGeneral controlGeneral = general.AddComponent<ControlGeneral>();
		controlGeneral.controlDB = general.AddComponent<ControlDB>();

		GameObject interfaz = new GameObject("MainInterface");
		// The chained assignment sets ControlGeneral.mainInterface and the local mi in one step.
		MainInterface mi = controlGeneral.mainInterface = interfaz.AddComponent<MainInterface>();
		mi.icons = interfaz.AddComponent<Icons>();
		mi.recursosInterfaz = interfaz.AddComponent<Recursos_Interfaz>();
		mi.recursosButtons = interfaz.AddComponent<Recursos_Buttons>();
		mi.loginMenu = interfaz.AddComponent<LoginMenu>();
		mi.menuPrincipal = interfaz.AddComponent<MenuPrincipal>();
		mi.menuInferior = interfaz.AddComponent<MenuInferior>();
		mi.cabecera = interfaz.AddComponent<Cabeceras>();
		mi.loadContent = interfaz.AddComponent<LoadContent>();
		mi.infoDetails = interfaz.AddComponent<InfoDetails>();
		mi.showTickets = interfaz.AddComponent<ShowTickets>();
		mi.vistaDePlano = interfaz.AddComponent<VistaDePlano>();
		// A bare skin; no style art is set here.
		mi.skinGeneral = new GUISkin();

		// Each enum name becomes its own entry, e.g. Recursos_Interfaz.Atlas.LogoUG gets an entry
		// with imageName "LogoUG", so the tables have exactly as many entries as their enums have
		// names.
		mi.icons.iconos = Array.ConvertAll(Enum.GetNames(typeof(Icons.iconosEnum)), nombre => new Icons.Iconos { name = nombre, iconName = nombre });
		mi.recursosInterfaz.atlas_recursos = Array.ConvertAll(Enum.GetNames(typeof(Recursos_Interfaz.Atlas)), nombre => new Recursos_Interfaz.AtlasImages { imageName = nombre });
		mi.recursosButtons.atlas_recursos = Array.ConvertAll(Enum.GetNames(typeof(Recursos_Buttons.Atlas)), nombre => new Recursos_Buttons.AtlasImages { imageName = nombre });

		MenuPrincipal mp = mi.menuPrincipal;
		GameObject seccion = new GameObject("UltimasNovedades");
		mp.ultimasNovedades = seccion.AddComponent<GUIUltimasNovedades>();
		mp.ultimasNovedades.data = seccion.AddComponent<UltimasNovedades>();

		seccion = new GameObject("Calendario");
		mp.calendario = seccion.AddComponent<GUICalendario>();
		mp.calendario.data = seccion.AddComponent<Calendario>();

		seccion = new GameObject("Equipos");
		mp.equipos = seccion.AddComponent<GUIEquipos>();
		mp.equipos.data = seccion.AddComponent<Equipos>();
		// A blank 4x4 texture stands in as the teams' default image, and likewise as the ticket
		// background below.
		mp.equipos.data.defaultImage = new Texture2D(4, 4, TextureFormat.RGBA32, false);

		seccion = new GameObject("UltimasNoticias");
		mp.ultimasNoticias = seccion.AddComponent<GUIUltimasNoticias>();
		mp.ultimasNoticias.data = seccion.AddComponent<UltimasNoticias>();

		seccion = new GameObject("Entradas");
		mp.entradas = seccion.AddComponent<GUIEntradas>();
		mp.entradas.data = seccion.AddComponent<Entradas>();
		mp.entradas.ticketBackground = new Texture2D(4, 4, TextureFormat.RGBA32, false);
	}
}
