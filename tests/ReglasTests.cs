/*
 * Checks two text rules: Herramientas.Justify breaking text into lines by words within a width,
 * and InfoDetails turning heading markers into style names while dropping other tags.
 */
using Xunit;

public class ReglasTests : Prueba
{
	[Fact]
	public void JustifyPartePorPalabrasSinPasarseDelAncho()
	{
		Assert.Equal("uno dos\ntres\ncuatro", Herramientas.Justify("uno dos tres cuatro", 7));
		// A word longer than the width stays whole on a line of its own.
		Assert.Equal("a\nlarguisima\nb", Herramientas.Justify("a larguisima b", 4));
		Assert.Equal("corto", Herramientas.Justify("corto", 100));
	}

	[Fact]
	public void InfoDetailsConvierteLosEncabezadosEnEstilosYQuitaLasDemasEtiquetas()
	{
		// Nothing is served at this free port.
		Arrancar(UrlLibre());
		InfoDetails info = mi.infoDetails;
		info.ShowDetails(null, "Titulo", "h1}strong}Uno}p}Texto }em}dos}h6}Fin}", string.Empty, string.Empty, null, mi.gameObject, "Nada");

		Assert.Equal("Uno|InfoDetails_Content_h1} Texto  dos|InfoDetails_Content}Fin|InfoDetails_Content_h6}", info.textoCreado);
	}
}
