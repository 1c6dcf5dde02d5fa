// Stand-in of Unity's WWW: a real download (http:// through HttpClient, file:// from disk); images are decoded with StbImageSharp.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using StbImageSharp;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		private static readonly HttpClient cliente = new HttpClient();
		private readonly Task descarga;
		private byte[] datos = new byte[0];
		private string fallo;

		public WWW(string url)
		{
			descarga = Task.Run(() => Descargar(url));
		}

		private async Task Descargar(string url)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					datos = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				using (HttpResponseMessage respuesta = await cliente.GetAsync(url))
				{
					if (!respuesta.IsSuccessStatusCode) fallo = (int)respuesta.StatusCode + " " + respuesta.ReasonPhrase;
					else datos = await respuesta.Content.ReadAsByteArrayAsync();
				}
			}
			catch (Exception e)
			{
				fallo = e.Message;
			}
		}

		public bool isDone { get { return descarga.IsCompleted; } }
		public string error { get { return isDone ? fallo : null; } }
		public byte[] bytes { get { return isDone ? datos : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

		public void LoadImageIntoTexture(Texture2D tex)
		{
			ImageResult imagen = ImageResult.FromMemory(bytes, ColorComponents.RedGreenBlueAlpha);
			Color32[] pixeles = new Color32[imagen.Width * imagen.Height];
			for (int i = 0; i < pixeles.Length; i++)
			{
				pixeles[i] = new Color32(imagen.Data[i * 4], imagen.Data[i * 4 + 1], imagen.Data[i * 4 + 2], imagen.Data[i * 4 + 3]);
			}
			tex.Redimensionar(imagen.Width, imagen.Height, pixeles);
		}

		public void Dispose() { }
	}
}
