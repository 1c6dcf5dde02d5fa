/*
 * Walks the screens after a session is open. It covers the bottom menu's five buttons and their
 * highlight, the novelty and news details with their link, and the exit menu's three choices. It
 * also covers the calendar's day filter and plan, dragging and pinching the plan within its
 * limits, team details, tickets cycled with the arrows, the empty-list notices, and list scrolling
 * that goes on after release. Each step clicks a drawn element by its text or texture name, then
 * reads Reproductor.Pantalla or the components' fields.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PantallasTests : Prueba
{
	[Fact]
	public void ElMenuInferiorAbreLasCincoPantallas()
	{
		Sesion();
		// Each row pairs a bottom-menu icon with the title its screen shows, the active button it
		// sets, and the icon drawn right after the selection marker; the Urano button keeps its
		// normal icon as the selected one.
		var botones = new (string icono, string titulo, MenuInferior.ActiveButtons activo, string seleccionado)[] {
			("calendarIconNormal", "Calendario", MenuInferior.ActiveButtons.calendar, "calendarIconOn"),
			("cupIconNormal", "Mis equipos", MenuInferior.ActiveButtons.equipos, "cupIconOn"),
			("newsIconNormal", "Últimas noticias", MenuInferior.ActiveButtons.news, "newsIconOn"),
			("ticketIconNormal", "Mis entradas", MenuInferior.ActiveButtons.tickets, "ticketIconOn"),
			("menuUranoNormal", "Novedades", MenuInferior.ActiveButtons.urano, "menuUranoNormal") };
		foreach (var boton in botones)
		{
			Pulsar("ugapp_buttons/" + boton.icono);
			Assert.Equal(boton.activo, mp.actualActiveButton);
			Assert.Contains(boton.titulo, Textos);
			// The highlighted icon is the element drawn just after menuSelectedButton, and only
			// one marker may be drawn.
			int i = Reproductor.Pantalla.FindIndex(e => e.ToString().Contains("menuSelectedButton"));
			Assert.Contains(boton.seleccionado, Reproductor.Pantalla[i + 1].ToString());
			Assert.Single(Reproductor.Pantalla, e => e.ToString().Contains("menuSelectedButton"));
		}

		Pulsar("NUEVA ZONA RETRO");
		Assert.Contains("Zona retro", Textos);
		// Leaving for the calendar and coming back through Urano returns to the novelty list, not
		// to the open detail.
		Pulsar("ugapp_buttons/calendarIconNormal");
		Pulsar("ugapp_buttons/menuUranoNormal");
		Assert.Contains("NUEVA ZONA RETRO", Textos);
	}

	[Fact]
	public void UnaNovedadAbreSuDetalleYSuEnlace()
	{
		Sesion();
		Pulsar("ABREN LAS INSCRIPCIONES");

		Elemento titulo = Reproductor.Pantalla.Single(e => e.texto == "Inscripciones");
		Assert.Equal("InfoDetails_Content_h2", titulo.estilo);
		Assert.Contains(" ¡Hasta el 10 de marzo en la web del evento!", Textos);
		Pulsar("Más información");
		// The link goes through Application.OpenURL, which here records the URL in
		// Reproductor.Abiertas.
		Assert.Equal("https://example.com/inscripciones", Reproductor.Abiertas.Single());
		Pulsar("Header_Title");
		Assert.Contains("NUEVA ZONA RETRO", Textos);
	}

	[Fact]
	public void ElMenuDeSalidaCancelaCierraSesionOSale()
	{
		Sesion();
		Pulsar("exitAPP");
		Pulsar("Cancelar");
		Assert.Contains("ABREN LAS INSCRIPCIONES", Textos);

		Pulsar("exitAPP");
		Pulsar("Salir");
		Assert.True(Reproductor.Salido);
		// Salir quits but keeps the session flag at 1, so the next start goes straight back in;
		// Cerrar sesión sets it to 0, so the start after that shows the login.
		Assert.Equal(1, PlayerPrefs.GetInt("SesionIniciada"));

		Rearrancar();
		EsperarHasta(() => mp.IsActiveMenu());
		Frame();
		Pulsar("exitAPP");
		Pulsar("Cerrar sesión");
		Assert.True(Reproductor.Salido);
		Assert.Equal(0, PlayerPrefs.GetInt("SesionIniciada"));

		Rearrancar();
		Assert.True(mi.loginMenu.IsActiveMenu());
		Assert.Contains("Usuario", Textos);
	}

	[Fact]
	public void ElCalendarioFiltraLosHijosPorDiaYAbreDetallesYPlano()
	{
		Sesion();
		Pulsar("calendarIconNormal");
		Pulsar("TORNEO DE LEAGUE OF LEGENDS");
		Assert.Contains("15/03/2026", Textos);
		Assert.Contains("SEMIFINALES", Textos);
		Assert.DoesNotContain("GRAN FINAL", Textos);

		// The content's children fall on 15, 15 and 16/03/2026; clicking the shown day moves to
		// the 16th, whose only child is GRAN FINAL.
		Pulsar("15/03/2026");
		Assert.Contains("16/03/2026", Textos);
		Assert.Contains("GRAN FINAL", Textos);
		Assert.DoesNotContain("SEMIFINALES", Textos);

		Pulsar("GRAN FINAL");
		Assert.Contains("Final", Textos);
		Assert.Contains("Publicado el 01/02/2026", Textos);
		Pulsar("Header_Title");
		Assert.Contains("GRAN FINAL", Textos);
		Pulsar("Header_Title");

		Pulsar("ZONA FREEPLAY");
		Assert.Contains("Freeplay", Textos);
		// ZONA FREEPLAY draws no selected-day element.
		Assert.DoesNotContain(Reproductor.Pantalla, e => e.estilo == "DiaSelecionado_Calendario");
		Pulsar("planoCalendar");
		// The 32x24 plan fills 1920 by 1920 and is centred on the 640 by 960 screen: x = -(1920 -
		// 640) / 2 = -640 and y = -(1920 - 960) / 2 = -480.
		Assert.True(Muestra("textura 32x24 en (-640, -480, 1920, 1920)"));
		Pulsar("Header_Title");
		Assert.Contains("Freeplay", Textos);
		Assert.False(Muestra("textura 32x24"));
	}

	[Fact]
	public void ElPlanoSeMueveYAmpliaDentroDeSusLimites()
	{
		Sesion();
		VistaDePlano plano = mi.vistaDePlano;
		Reproductor.Arrastrar(100);
		Frame();
		// Dragging 100 pixels up moves the plan's y from -480 to -580, while x stays at -640.
		Assert.Equal(new Vector2(-640, -580), plano.planePosition);
		Reproductor.Arrastrar(-1000);
		Frame();
		// Dragging 1000 down would give -580 + 1000 = 420, but y is held at 0.
		Assert.Equal(0, plano.planePosition.y);

		Reproductor.Pellizcar(50);
		// Pinching 50 pixels apart grows the size from 1920 to 2920.
		Assert.Equal(2920, plano.planeSize.x);
		Reproductor.Pellizcar(500);
		// Pinching 500 apart would pass the maximum, so the size stops at maximoAumentar.
		Assert.Equal(plano.maximoAumentar, plano.planeSize.x);
		// Pinching in stops at minimoReducir on both axes, and x moves to 640 - minimoReducir, so
		// the plan's right edge meets the screen's right edge.
		Reproductor.Pellizcar(-500);
		Frame();
		Assert.Equal(new Vector2(plano.minimoReducir, plano.minimoReducir), plano.planeSize);
		Assert.Equal(-(plano.minimoReducir - 640), plano.planePosition.x);
	}

	[Fact]
	public void LasNoticiasMuestranResumenYFecha()
	{
		Sesion();
		Pulsar("newsIconNormal");
		UltimasNoticias.UNContent noticia = mp.ultimasNoticias.data.unContent[0];
		Assert.Contains("CARTEL DE INVITADOS", Textos);
		// The short text is the full content passed through Herramientas.Justify with the screen's
		// justifySize.
		Assert.Equal(Herramientas.Justify(noticia.article_content, mp.ultimasNoticias.justifySize), noticia.article_content_jshort);
		Assert.Contains(noticia.article_content_jshort, Textos);

		Pulsar("CARTEL DE INVITADOS");
		Assert.Contains("Publicado el 01/03/2026", Textos);
		Pulsar("Header_Title");
		Assert.Contains("HORARIOS DEL SÁBADO", Textos);
	}

	[Fact]
	public void LosEquiposMuestranSuDetalle()
	{
		Sesion();
		Pulsar("cupIconNormal");
		Assert.Contains("Lobos Grises", Textos);
		Pulsar("Dragones Rojos");

		Assert.Contains("Dragones Rojos (DRG)", Textos);
		Assert.Equal("InfoDetails_Content_h4", Reproductor.Pantalla.Single(e => e.texto == "Juego: League of Legends").estilo);
		// The description starts on a new line, and (Lider) marks the first player of the list.
		Assert.Contains("\nEquipo de Madrid.\n\nJugadores: (Lider)Ana, Bruno, Carla, Dani, Eva", Textos);
		Pulsar("Header_Title");
		Assert.Contains("Lobos Grises", Textos);
	}

	[Fact]
	public void LasEntradasSeRecorrenEnCirculoYMuestranSuInformacion()
	{
		Sesion();
		Pulsar("ticketIconNormal");
		string[] estados = { "Sin validar", "Validada", "Cancelada", "Sin pagar" };
		// Intersect keeps the order of Textos, so the four translated states must be drawn in this
		// order.
		Assert.Equal(estados, Textos.Intersect(estados));

		Pulsar("UG-0001");
		Assert.Contains("UG-0001", Textos);
		// From the first ticket the left arrow wraps round to the fourth, and the right arrow goes
		// from the fourth back to the first.
		Pulsar("shortLeftArrow 4x4");
		Assert.Contains("UG-0004", Textos);
		Assert.Contains("Sin pagar", Textos);
		Pulsar("shortRightArrow 4x4");
		Assert.Contains("UG-0001", Textos);

		// infoBox toggles the ticket's extra information; a second click hides it again.
		Pulsar("infoBox");
		Assert.Contains("Lugar: Calle Mayor 1, Madrid", Textos);
		Assert.Contains("Precio: 20 €", Textos);
		Pulsar("infoBox");
		Assert.DoesNotContain("Precio: 20 €", Textos);
		Pulsar("Header_Title");
		Assert.Contains("UG-0004", Textos);
	}

	[Fact]
	public void SinEntradasNiEquiposSeAvisa()
	{
		// User 99 has no teams or tickets in the served content, so both screens show their
		// notice.
		Sesion(99);
		Pulsar("ticketIconNormal");
		Assert.Contains("No tienes entradas.", Textos);
		Pulsar("cupIconNormal");
		Assert.Contains("No tienes equipos.", Textos);
	}

	[Fact]
	public void UnArrastreMueveLaListaYUnGestoRapidoSigue()
	{
		Sesion();
		Pulsar("cupIconNormal");
		// Arrastrar(200) runs seven frames: a Began, five Moved of 40 pixels each, and an Ended;
		// the team list ends scrolled to 150.
		Reproductor.Arrastrar(200);
		Assert.Equal(150, mp.equipos.scrollPosition.y);

		Pulsar("newsIconNormal");
		Reproductor.Arrastrar(-280);
		// After release the list keeps moving on its own: 20 more in the next 10 frames, and 278
		// in all after 200 frames, where it has come to rest.
		float alSoltar = mp.ultimasNoticias.scrollPosition.y;
		for (int i = 0; i < 10; i++) Frame();
		Assert.Equal(alSoltar - 20, mp.ultimasNoticias.scrollPosition.y);
		for (int i = 0; i < 200; i++) Frame();
		Assert.Equal(alSoltar - 278, mp.ultimasNoticias.scrollPosition.y);

		Reproductor.Arrastrar(280);
		alSoltar = mp.ultimasNoticias.scrollPosition.y;
		for (int i = 0; i < 200; i++) Frame();
		// A drag of the same size the other way carries on by the same 278, in the opposite
		// direction.
		Assert.Equal(alSoltar + 278, mp.ultimasNoticias.scrollPosition.y);
	}
}
