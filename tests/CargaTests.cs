/*
 * Tests the login and the content load. Credentials typed into fields 1 and 2, followed by a click
 * on Entrar, either reach the load screen or leave an error text on the login. During the load the
 * percentage climbs to 1, and each section of the content ends up in its component. ControlDB
 * retries a failing request up to its limit and then answers with an empty string. A good login is
 * kept in PlayerPrefs, so the next start skips the login.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CargaTests : Prueba
{
	/// <summary>
	/// The frame in between lets OnGUI take the typed texts into fields 1 and 2 before Entrar is
	/// clicked.
	/// </summary>
	void EscribirYEntrar(string usuario, string clave)
	{
		Reproductor.Escribir(1, usuario);
		Reproductor.Escribir(2, clave);
		Frame();
		Pulsar("Entrar");
	}

	[Fact]
	public void ConUnParCorrectoCargaYMuestraLasNovedades()
	{
		Servir();
		Arrancar();
		EscribirYEntrar("ana", "1234");
		EsperarHasta(() => mi.loadContent.IsActiveMenu());

		// Each frame of the load reads the percentage from the loading text until the load menu is
		// no longer active.
		List<int> porcentajes = new List<int>();
		while (mi.loadContent.IsActiveMenu())
		{
			Frame();
			string texto = Textos.FirstOrDefault(t => t.StartsWith("Cargando contenido... "));
			// The text ends in the number and a percent sign; for example, "Cargando contenido...
			// 40%" gives 40.
			if (texto != null) porcentajes.Add(int.Parse(texto.Split(' ').Last().TrimEnd('%')));
			// On every frame of the load, either the bar is drawn or the next menu has already
			// taken over.
			Assert.True(Muestra("LoadingBar_Fixed") || mp.IsActiveMenu());
		}
		Frame();

		// Equality with the sorted list proves that the percentage never went down, and the
		// Distinct count proves that at least two steps were seen.
		Assert.Equal(porcentajes.OrderBy(p => p), porcentajes);
		Assert.True(porcentajes.Distinct().Count() > 1);
		// A precision of 3 compares to three decimals, so a float sum that lands just short of 1
		// still passes.
		Assert.Equal(1f, mi.loadContent.porcentajeLoading, 3);
		Assert.Contains("ABREN LAS INSCRIPCIONES", Textos);
		Assert.Contains("NUEVA ZONA RETRO", Textos);
		// After a good login, both the session flag and the user's id are kept; the direct start
		// tested below depends on them.
		Assert.Equal(1, PlayerPrefs.GetInt("SesionIniciada"));
		Assert.Equal(1, PlayerPrefs.GetInt("IdUsuario"));
	}

	[Fact]
	public void ConUnParIncorrectoSigueEnElLogin()
	{
		Servir();
		Arrancar();
		EscribirYEntrar("ana", "mala");
		// This waits for the server's rejection, so the asserts run after the answer has come
		// back.
		EsperarHasta(() => Textos.Contains("Usuario o contraseña incorrectos."));

		Assert.False(mi.loadContent.IsActiveMenu());
		Assert.Equal(0, PlayerPrefs.GetInt("SesionIniciada"));
	}

	[Fact]
	public void ConUnCampoVacioNoPreguntaAlServidor()
	{
		// The counting server gives the URL to start against and counts every request made to it.
		using (Contador contador = new Contador())
		{
			Arrancar(contador.url);
			Reproductor.Escribir(1, "ana");
			Frame();
			Pulsar("Entrar");
			// With only the user typed, the click gives the message, and the count is still 0
			// after the frame.
			Frame();

			Assert.Contains("Rellena el usuario y la contraseña.", Textos);
			Assert.Equal(0, contador.peticiones);

			// Once the password is in, the click does reach the server, and the first request seen
			// is POST /login.
			Reproductor.Escribir(2, "1234");
			Frame();
			Pulsar("Entrar");
			EsperarHasta(() => contador.peticiones > 0);
			Assert.Equal("POST /login", contador.peticionesVistas.First());
		}
	}

	[Fact]
	public void SinContenidoLaCargaLlegaAlCienPorCien()
	{
		// The content is an empty JSON object, so there is nothing to download, and the percentage
		// must still end at 1.
		string carpeta = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(carpeta, "contenido.json"), "{}");
		// A session flag of 1 makes the start skip the login and go straight to the load.
		PlayerPrefs.SetInt("SesionIniciada", 1);
		Servir(carpeta);
		Arrancar();
		EsperarHasta(() => mp.IsActiveMenu());

		Assert.Equal(1f, mi.loadContent.porcentajeLoading, 3);
	}

	[Fact]
	public void SinServidorTrasLosReintentosNoHayConexion()
	{
		// No server answers at this URL, so every attempt fails, and after the retries the login
		// stays active with the no-connection text.
		Arrancar(UrlLibre());
		EscribirYEntrar("ana", "1234");
		EsperarHasta(() => Textos.Contains("No hay conexión con el servidor."));

		Assert.True(mi.loginMenu.IsActiveMenu());
	}

	[Fact]
	public void ControlDBReintentaElLimiteYDespuesDaUnaRespuestaVacia()
	{
		using (Contador contador = new Contador())
		{
			Arrancar(contador.url);
			// With a limit of 2, the request is tried 3 times, once plus two repeats, as the count
			// below shows; the callback then gets an empty string rather than null.
			ControlGeneral.instance.controlDB.limiteRepeticionesProceso = 2;
			string respuesta = null;
			// Consultar runs as a coroutine and hands its answer to the callback, so respuesta
			// stays null until it ends.
			mi.StartCoroutine(ControlGeneral.instance.controlDB.Consultar("login", r => respuesta = r));
			EsperarHasta(() => respuesta != null);

			Assert.Equal(string.Empty, respuesta);
			Assert.Equal(3, contador.peticiones);
		}
	}

	[Fact]
	public void TrasUnLoginElSiguienteArranqueCargaDirectamente()
	{
		Servir();
		Arrancar();
		EscribirYEntrar("luis", "abcd");
		EsperarHasta(() => mi.loadContent.IsActiveMenu());

		// A new start after luis's login reuses the kept session, so it opens on the load screen
		// and loads his content, with the single ticket UG-0005.
		Rearrancar();

		Assert.False(mi.loginMenu.IsActiveMenu());
		Assert.True(mi.loadContent.IsActiveMenu());
		Assert.True(Muestra("LoadingBar_Fixed"));
		EsperarHasta(() => mp.IsActiveMenu());
		Assert.Equal("UG-0005", mp.entradas.data.unContent.Single().entrada_codigo);
	}

	[Fact]
	public void LaCargaDejaCadaSeccionEnSuComponente()
	{
		Sesion(1);

		UltimasNovedades.UNContent novedad = mp.ultimasNovedades.data.unContent[0];
		Assert.Equal(2, mp.ultimasNovedades.data.unContent.Length);
		Assert.Equal("https://example.com/inscripciones", novedad.article_ActionButton);
		Assert.Equal(UltimasNovedades.NotificacionesEspeciales.oferta, novedad.notificacionesEsp);
		Assert.Equal(new Color32(0xCE, 0x42, 0x94, 255), novedad.article_borderColor);
		Assert.Equal((16, 16), (novedad.article_image.width, novedad.article_image.height));
		Assert.StartsWith("h2}Inscripciones}", novedad.article_contentInt);

		UltimasNoticias.UNContent noticia = mp.ultimasNoticias.data.unContent[1];
		Assert.Equal(("Horarios del sábado", "05/03/2026"), (noticia.article_title, noticia.article_publicDate));
		Assert.Equal((16, 32), (noticia.article_image.width, noticia.article_image.height));

		Calendario.UNContent conHijos = mp.calendario.data.unContent[0], sinHijos = mp.calendario.data.unContent[1];
		Assert.Equal(Calendario.TipoCalendario.padre, conHijos.tipoCalendario);
		Assert.Equal(new[] { "15/03/2026", "15/03/2026", "16/03/2026" }, conHijos.uNContent_Hijos.Select(h => h.dateEvent_Start));
		Assert.Equal(("Gran final", "18:00", 12), (conHijos.uNContent_Hijos[2].article_title, conHijos.uNContent_Hijos[2].horario_Start, conHijos.uNContent_Hijos[0].zona_image.width));
		Assert.Equal(("Escenario principal", 20), (conHijos.ubicacion, conHijos.zona_image.width));
		// The item with children has no plan image and keeps null; the single-type item has the
		// 32x24 plan that the calendar later draws.
		Assert.Null(conHijos.plano_image);
		Assert.Equal(Calendario.TipoCalendario.unico, sinHijos.tipoCalendario);
		Assert.Null(sinHijos.uNContent_Hijos);
		Assert.Equal((32, 24), (sinHijos.plano_image.width, sinHijos.plano_image.height));

		Equipos equipos = mp.equipos.data;
		Assert.Equal(new[] { "Dragones Rojos", "Lobos Grises" }, equipos.unContent.Select(e => e.equipo_name));
		Assert.Equal((8, 32), (equipos.unContent[0].equipo_image.width, equipos.unContent[0].equipo_bigImage.width));
		// A team without its own images shares the single default texture for both, which
		// Assert.Same checks by reference.
		Assert.Same(equipos.defaultImage, equipos.unContent[1].equipo_image);
		Assert.Same(equipos.defaultImage, equipos.unContent[1].equipo_bigImage);

		Entradas.UNContent[] entradas = mp.entradas.data.unContent;
		// The states stay as the content's English codes; the tickets screen shows them
		// translated, such as Sin validar.
		Assert.Equal(new[] { "Not Checked In", "Checked In", "Canceled", "Unpaid" }, entradas.Select(e => e.entrada_estado));
		Assert.Equal(21, entradas[0].entrada_QRcode.width);
		// publicName joins the ticket code and title with " - ".
		Assert.Equal("UG-0001 - " + entradas[0].entrada_title, entradas[0].publicName);
	}

	[Fact]
	public void ElSegundoUsuarioSoloVeSusEquiposYEntradas()
	{
		// User 2 sees only one team and one ticket, so teams and tickets are filtered per user.
		Sesion(2);

		Assert.Equal("Tiburones", mp.equipos.data.unContent.Single().equipo_name);
		Assert.Equal("UG-0005", mp.entradas.data.unContent.Single().entrada_codigo);
	}

	[Fact]
	public void UnaImagenQueFallaSeReintentaYLaCargaTermina()
	{
		using (Contador contador = new Contador())
		{
			// This builds a copy of the test content in which noticia2.png alone points at the
			// counting server, which gives no usable image; the other images stay local files.
			string carpeta = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory(Path.Combine(carpeta, "imagenes"));
			foreach (string imagen in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "imagenes")))
				File.Copy(imagen, Path.Combine(carpeta, "imagenes", Path.GetFileName(imagen)));
			File.WriteAllText(Path.Combine(carpeta, "contenido.json"), File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "contenido.json")).Replace("imagenes/noticia2.png", contador.url + "noticia2.png"));
			PlayerPrefs.SetInt("SesionIniciada", 1);
			Servir(carpeta);
			Arrancar();
			// The limit is set right after the start, before that image is asked for, so the image
			// is requested 3 times: once plus 2 repeats.
			ControlGeneral.instance.controlDB.limiteRepeticionesProceso = 2;
			EsperarHasta(() => mp.IsActiveMenu());

			Assert.Equal(3, contador.peticiones);
			// The failed image stays null while its neighbour loads, and the load still finishes.
			Assert.Null(mp.ultimasNoticias.data.unContent[1].article_image);
			Assert.NotNull(mp.ultimasNoticias.data.unContent[0].article_image);
		}
	}
}
