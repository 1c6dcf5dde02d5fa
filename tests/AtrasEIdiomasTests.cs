/*
 * Tests the back key and the language choice. Escape steps back one screen per press or opens the
 * exit menu. A language code saved in PlayerPrefs applies at start. SetLanguage ignores an unknown
 * language. RegisterGlobalParameters is among LocalizationManager's parameter managers only while
 * its object lives.
 */
using I2.Loc;
using UnityEngine;
using Xunit;

public class AtrasEIdiomasTests : Prueba
{
	/// <summary>
	/// Holds Escape for the given number of frames, then runs one frame with no key held, so that
	/// the result of the press is on screen before the asserts.
	/// </summary>
	static void PulsarAtras(int frames)
	{
		for (int i = 0; i < frames; i++)
		{
			Reproductor.Teclas(KeyCode.Escape);
			Frame();
		}
		Frame();
	}

	[Fact]
	public void AtrasEnUnDetalleVuelveUnaVezPorPulsacion()
	{
		Sesion();
		Pulsar("calendarIconNormal");
		Pulsar("TORNEO DE LEAGUE OF LEGENDS");
		Pulsar("SEMIFINALES");
		Assert.Contains("Semifinales", Textos);

		// Three frames of Escape held count as one press, so only the detail is left; the next
		// press leaves the day list.
		PulsarAtras(3);
		Assert.Contains("SEMIFINALES", Textos);
		PulsarAtras(1);
		Assert.Contains("ZONA FREEPLAY", Textos);
	}

	[Fact]
	public void AtrasEnElInicioAbreElMenuDeSalida()
	{
		Sesion();
		PulsarAtras(1);

		Assert.True(Muestra("Cerrar sesión"));
	}

	[Fact]
	public void UnIdiomaGuardadoSeAplicaAlArrancar()
	{
		PlayerPrefs.SetString("LenguageEscogido", "en");
		Arrancar(UrlLibre());

		Assert.Equal(new[] { "User", "Password" }, Textos);
		Assert.True(Muestra("boton 1: \"Log in\""));
	}

	[Fact]
	public void SetLanguageCambiaAUnIdiomaDeLaHojaEIgnoraLosDemas()
	{
		Arrancar(UrlLibre());
		SetLanguage idioma = new GameObject("Idioma").AddComponent<SetLanguage>();

		idioma._Language = "Klingon";
		idioma.gameObject.SendMessage("OnClick");
		Frame();
		Assert.Contains("Usuario", Textos);

		idioma._Language = "English";
		idioma.gameObject.SendMessage("OnClick");
		Frame();
		Assert.Contains("User", Textos);
		Assert.Equal("en", LocalizationManager.CurrentLanguageCode);
	}

	[Fact]
	public void RegisterGlobalParametersEntraYSaleDeLosParamManagers()
	{
		RegisterGlobalParameters parametros = new GameObject("Parametros").AddComponent<RegisterGlobalParameters>();
		Assert.Contains(parametros, LocalizationManager.ParamManagers);

		Object.Destroy(parametros.gameObject);
		Frame();
		Assert.DoesNotContain(parametros, LocalizationManager.ParamManagers);
	}
}
