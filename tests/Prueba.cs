using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the app anew through Arranque and the frames of the engine stand-in, as the host does.
public abstract class Prueba : IDisposable
{
	protected Servidor servidor;
	protected string url;

	protected Prueba()
	{
		Reproductor.Reiniciar();
		ControlGeneral.instance = null;
		MainInterface.keyBackOn = false;
		File.Delete(Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"));
	}

	public void Dispose()
	{
		servidor?.Detener();
		Reproductor.Reiniciar();
	}

	protected static MainInterface mi { get { return ControlGeneral.instance.mainInterface; } }
	protected static MenuPrincipal mp { get { return mi.menuPrincipal; } }

	protected static string UrlLibre()
	{
		TcpListener l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int puerto = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return "http://localhost:" + puerto + "/";
	}

	// The server stand-in on a free port, with its own data or the data of a folder.
	protected void Servir(string carpeta = null)
	{
		url = UrlLibre();
		servidor = new Servidor(url, carpeta ?? AppContext.BaseDirectory);
		servidor.Iniciar();
	}

	protected void Arrancar(string urlServidor = null)
	{
		Reproductor.Cargar(typeof(Arranque).Assembly);
		ControlGeneral.instance.controlDB.urlServidor = urlServidor ?? url;
		ControlGeneral.instance.controlDB.tiempo_entre_consultas = 0.01f;
		Frame();
	}

	// Started again, as after closing the app.
	protected void Rearrancar()
	{
		Reproductor.Reiniciar();
		ControlGeneral.instance = null;
		Arrancar();
	}

	// Started with the session of a user already open: loading begins at once.
	protected void Sesion(int idUsuario = 1)
	{
		PlayerPrefs.SetInt("SesionIniciada", 1);
		PlayerPrefs.SetInt("IdUsuario", idUsuario);
		Servir();
		Arrancar();
		EsperarHasta(() => mp.IsActiveMenu());
		Frame();
	}

	protected static void Frame()
	{
		Reproductor.Frame();
		Assert.Empty(Reproductor.Errores);
	}

	protected static void EsperarHasta(Func<bool> condicion)
	{
		DateTime limite = DateTime.Now.AddSeconds(15);
		while (!condicion() && DateTime.Now < limite)
		{
			Frame();
			Thread.Sleep(5);
		}
		Assert.True(condicion());
	}

	protected static List<string> Textos { get { return Reproductor.Pantalla.Where(e => e.tipo == "texto").Select(e => e.texto).ToList(); } }

	protected static bool Muestra(string algo) { return Reproductor.Pantalla.Any(e => e.ToString().Contains(algo)); }

	// Clicks, by its number, the first button at or after the first thing on the screen that shows this text.
	protected static void Pulsar(string algo, int cual = 0)
	{
		List<Elemento> pantalla = Reproductor.Pantalla;
		int i = pantalla.FindIndex(e => e.ToString().Contains(algo));
		Assert.True(i >= 0, algo + " no está en la pantalla");
		Reproductor.Pulsar(pantalla.Skip(i).Where(e => e.tipo == "boton").ElementAt(cual).numero);
		Frame();
		Frame();
		Frame();
	}

	// A listener that answers every request with an error and counts them.
	protected sealed class Contador : IDisposable
	{
		public readonly ConcurrentQueue<string> peticionesVistas = new ConcurrentQueue<string>();
		public int peticiones { get { return peticionesVistas.Count; } }
		public readonly string url = UrlLibre();
		private readonly HttpListener escucha = new HttpListener();

		public Contador()
		{
			escucha.Prefixes.Add(url);
			escucha.Start();
			new Thread(() =>
			{
				while (escucha.IsListening)
				{
					try
					{
						HttpListenerContext c = escucha.GetContext();
						peticionesVistas.Enqueue(c.Request.HttpMethod + " " + c.Request.RawUrl);
						c.Response.StatusCode = 404;
						c.Response.Close();
					}
					catch (Exception) { }
				}
			}) { IsBackground = true }.Start();
		}

		public void Dispose() { escucha.Close(); }
	}
}
