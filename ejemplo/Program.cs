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
			string[] partes = linea.Trim().Split(' ', 3);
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
				Mover(0, numero);
				break;
			case "pellizcar":
				Mover(numero, 0);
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

	// One finger moving DY pixels upward (Unity's touches: y grows upward), or two fingers whose distance changes by D.
	static void Mover(float distancia, float dy)
	{
		const int pasos = 5;
		for (int i = 0; i <= pasos + 1; i++)
		{
			int paso = Math.Min(i, pasos);
			TouchPhase fase = i == 0 ? TouchPhase.Began : i > pasos ? TouchPhase.Ended : TouchPhase.Moved;
			Vector2 delta = new Vector2(i == 0 || i > pasos ? 0 : distancia / pasos / 2, i == 0 || i > pasos ? 0 : dy / pasos);
			Touch primero = new Touch { position = new Vector2(320 - 100 - distancia * paso / pasos / 2, 300 + dy * paso / pasos), deltaPosition = new Vector2(-delta.x, delta.y), phase = fase };
			Touch segundo = new Touch { position = new Vector2(320 + 100 + distancia * paso / pasos / 2, 300), deltaPosition = delta, phase = fase };
			Reproductor.Tocar(distancia == 0 ? new[] { primero } : new[] { primero, segundo });
			Reproductor.Frame();
		}
	}

	static void Esperar(float segundos)
	{
		Stopwatch reloj = Stopwatch.StartNew();
		while (!Reproductor.Salido && reloj.Elapsed.TotalSeconds < segundos)
		{
			Reproductor.Frame();
			Thread.Sleep(TimeSpan.FromSeconds(Reproductor.paso));
		}
	}

	static void Mostrar()
	{
		Console.WriteLine("---");
		foreach (Elemento e in Reproductor.Pantalla) Console.WriteLine(e);
		if (Reproductor.Salido) Console.WriteLine("(la aplicación ha terminado)");
	}
}
