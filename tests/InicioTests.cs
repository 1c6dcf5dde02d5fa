/*
 * Checks that a start shows the login page: the two labels, text fields 1 and 2, the Entrar button
 * and the Pagina_LoginInicial element.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class InicioTests : Prueba
{
	[Fact]
	public void ElArranqueMuestraLaPaginaDeLogin()
	{
		Arrancar(UrlLibre());

		Assert.Equal(new[] { "Usuario", "Contraseña" }, Textos);
		Assert.Equal(new[] { 1, 2 }, Reproductor.Pantalla.Where(e => e.tipo == "campo").Select(e => e.numero));
		Assert.True(Muestra("boton 1: \"Entrar\""));
		Assert.True(Muestra("ugapp_interface/Pagina_LoginInicial"));
	}
}
