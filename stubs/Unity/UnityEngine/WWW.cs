// Stand-in of Unity's WWW and WWWForm: a real download or form POST (http:// through HttpClient, file:// from disk); images are decoded with StbImageSharp.
using System;
using System.Collections.Generic;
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

		public WWW(string url) : this(url, null) { }

		// With a form, a POST of its fields, form-encoded.
		public WWW(string url, WWWForm form)
		{
			descarga = Task.Run(() => Descargar(url, form));
		}

		private async Task Descargar(string url, WWWForm form)
		{
			try
			{
				if (url.StartsWith("file://"))
				{
					datos = File.ReadAllBytes(new Uri(url).LocalPath);
					return;
				}
				using (HttpResponseMessage respuesta = form == null ? await cliente.GetAsync(url) : await cliente.PostAsync(url, new FormUrlEncodedContent(form.campos)))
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

		/// <summary>
		/// This does nothing here; Unity's Dispose stops an unfinished download and frees what it
		/// holds.
		/// </summary>
		public void Dispose() { }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> campos = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { campos.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}
}
