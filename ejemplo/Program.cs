// The host example: runs the app in the engine stand-in, as the Unity player would on a phone, and takes typed commands.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;

static class Program
{
	static void Main(string[] args)
	{
		Reproductor.Cargar(typeof(Arranque).Assembly);
		if (args.Length > 0) ControlGeneral.instance.controlDB.urlServidor = args[0];
		Esperar(0.25f);
		Mostrar();

		string linea;
		while (!Reproductor.Salido && (linea = Console.ReadLine()) != null)
		{
			// At most three parts, so the text of "escribir N TEXTO" keeps its spaces: "escribir 2
			// hola mundo" gives "escribir", "2", "hola mundo".
			string[] partes = linea.Trim().Split(' ', 3);
			// Read with the invariant culture, so decimals take a dot; a missing or unreadable
			// number becomes 0.
			float numero = partes.Length > 1 && float.TryParse(partes[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : 0;
			switch (partes[0])
			{
			case "pulsar":
				Reproductor.Pulsar((int)numero);
				Reproductor.Frame();
				break;
			case "escribir":
				Reproductor.Escribir((int)numero, partes.Length > 2 ? partes[2] : string.Empty);
				Reproductor.Frame();
				break;
			case "arrastrar":
				Reproductor.Arrastrar(numero);
				break;
			case "pellizcar":
				Reproductor.Pellizcar(numero);
				break;
			case "atras":
				Reproductor.Teclas(KeyCode.Escape);
				Reproductor.Frame();
				break;
			case "esperar":
				Esperar(numero);
				break;
			case "salir":
				return;
			// An empty line, and below it an unknown command, skip the wait and the screen dump.
			case "":
				continue;
			default:
				Console.WriteLine("Órdenes: pulsar N, escribir N TEXTO, arrastrar DY, pellizcar D, atras, esperar S, salir");
				continue;
			}
			if (!Reproductor.Salido) Esperar(0.25f);
			Mostrar();
		}
	}

	/// <summary>
	/// Runs frames in real time until the seconds pass or the app exits, sleeping Reproductor.paso
	/// seconds between frames; zero or less runs none.
	/// </summary>
	static void Esperar(float segundos)
	{
		Stopwatch reloj = Stopwatch.StartNew();
		while (!Reproductor.Salido && reloj.Elapsed.TotalSeconds < segundos)
		{
			Reproductor.Frame();
			Thread.Sleep(TimeSpan.FromSeconds(Reproductor.paso));
		}
	}

	/// <summary>
	/// How many opened URLs have already been printed, so each dump shows only new ones.
	/// </summary>
	static int abiertas;

	static void Mostrar()
	{
		Console.WriteLine("---");
		foreach (Elemento e in Reproductor.Pantalla) Console.WriteLine(e);
		for (; abiertas < Reproductor.Abiertas.Count; abiertas++) Console.WriteLine("url abierta \"" + Reproductor.Abiertas[abiertas] + "\"");
		if (Reproductor.Salido) Console.WriteLine("(la aplicación ha terminado)");
	}
}
