// Sustituto del servidor de contenidos del evento (que no se puede conseguir): sirve el contenido de la app desde contenido.json.
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

public class Servidor
{
	static readonly string[] camposNovedades = { "idUnico", "article_title", "article_content", "article_image", "article_borderColor", "article_ActionButton", "notificacionesEsp", "article_contentInt" };
	static readonly string[] camposNoticias = { "idUnico", "article_title", "article_content", "article_contentInt", "article_publicDate", "article_image" };
	static readonly string[] camposCalendario = { "idUnico", "article_title", "article_content", "article_borderColor", "article_ActionButton", "notificacionesEsp", "date_created", "dateEvent_Start", "dateEvent_End", "ubicacion", "zona_image", "plano_image", "horario_Start", "article_contentInt" };
	static readonly string[] camposHijos = { "idUnico", "article_title", "article_content", "article_borderColor", "article_ActionButton", "notificacionesEsp", "date_created", "dateEvent_Start", "dateEvent_End", "ubicacion", "zona_image", "horario_Start", "article_contentInt" };
	static readonly string[] camposEquipos = { "idUnico", "idUsuarioUM", "equipo_name", "equipo_Abrev", "equipo_Juego", "equipo_image", "equipo_enlace", "equipo_bigImage", "equipo_descripcion", "jugador_LiderEquipo", "jugador_2", "jugador_3", "jugador_4", "jugador_5", "suplente_1", "suplente_2", "suplente_3" };
	static readonly string[] camposEntradas = { "entrada_codigo", "entrada_title", "entrada_estado", "entrada_fechaEvento", "evento_direccion", "entrada_borderColor", "entrada_QRcode", "evento_general", "entrada_precio", "evento_horarios", "evento_direccionFisica" };
	static readonly string[] camposImagen = { "article_image", "zona_image", "plano_image", "equipo_image", "equipo_bigImage", "entrada_QRcode" };

	readonly string prefijo;
	readonly string carpeta;
	readonly string rutaPrefijo;
	HttpListener escucha;

	public Servidor(string prefijo, string carpeta)
	{
		this.prefijo = prefijo.EndsWith("/") ? prefijo : prefijo + "/";
		this.carpeta = carpeta;
		int inicio = this.prefijo.IndexOf("://") + 3;
		rutaPrefijo = this.prefijo.Substring(this.prefijo.IndexOf('/', inicio));
	}

	public void Iniciar()
	{
		escucha = new HttpListener();
		escucha.Prefixes.Add(prefijo);
		escucha.Start();
		HttpListener propia = escucha;
		Thread hilo = new Thread(() => Escuchar(propia));
		hilo.IsBackground = true;
		hilo.Start();
	}

	public void Detener()
	{
		if (escucha == null)
			return;
		escucha.Close();
		escucha = null;
	}

	void Escuchar(HttpListener propia)
	{
		while (propia.IsListening)
		{
			HttpListenerContext contexto;
			try { contexto = propia.GetContext(); }
			catch (Exception) { return; }
			ThreadPool.QueueUserWorkItem(_ => Atender(contexto));
		}
	}

	void Atender(HttpListenerContext contexto)
	{
		HttpListenerRequest peticion = contexto.Request;
		HttpListenerResponse respuesta = contexto.Response;
		byte[] cuerpo = new byte[0];
		try
		{
			string ruta = Uri.UnescapeDataString(peticion.Url.AbsolutePath);
			ruta = ruta.StartsWith(rutaPrefijo) ? ruta.Substring(rutaPrefijo.Length) : null;
			if (ruta != null && ruta.StartsWith("imagenes/"))
			{
				string nombre = ruta.Substring("imagenes/".Length);
				string fichero = Path.Combine(carpeta, "imagenes", nombre);
				if (nombre == "" || nombre != Path.GetFileName(nombre) || !File.Exists(fichero))
					throw new FileNotFoundException();
				cuerpo = File.ReadAllBytes(fichero);
				respuesta.ContentType = "image/png";
			}
			else
			{
				string texto = Responder(ruta, peticion);
				if (texto == null)
					throw new FileNotFoundException();
				cuerpo = Encoding.UTF8.GetBytes(texto);
				respuesta.ContentType = "text/plain; charset=utf-8";
			}
		}
		catch (FileNotFoundException) { respuesta.StatusCode = 404; }
		catch (Exception e) { respuesta.StatusCode = 500; Console.Error.WriteLine(e); }
		Console.WriteLine(peticion.HttpMethod + " " + peticion.RawUrl + " " + respuesta.StatusCode);
		try
		{
			respuesta.ContentLength64 = cuerpo.Length;
			respuesta.OutputStream.Write(cuerpo, 0, cuerpo.Length);
			respuesta.Close();
		}
		catch (Exception) { }
	}

	string Responder(string ruta, HttpListenerRequest peticion)
	{
		string[] secciones = { "login", "ultimasnovedades", "ultimasnoticias", "calendario", "equipos", "entradas" };
		if (!secciones.Contains(ruta))
			return null;
		string baseImagenes = peticion.Url.GetLeftPart(UriPartial.Authority) + rutaPrefijo;
		using JsonDocument documento = JsonDocument.Parse(File.ReadAllText(Path.Combine(carpeta, "contenido.json")));
		JsonElement contenido = documento.RootElement;
		string usuario = peticion.QueryString["usuario"];
		if (ruta == "login")
		{
			NameValueCollection formulario = HttpUtility.ParseQueryString(new StreamReader(peticion.InputStream).ReadToEnd());
			foreach (JsonElement u in Lista(contenido, "usuarios"))
				if (Texto(u, "usuario") == formulario["usuario"] && Texto(u, "clave") == formulario["clave"])
					return Texto(u, "idUsuario");
			return "0";
		}
		string filtro = null;
		if (ruta == "equipos")
			filtro = "idUsuarioUM";
		if (ruta == "entradas")
			filtro = "idUsuario";
		int idUsuario = 0;
		if (filtro != null && !int.TryParse(usuario, out idUsuario))
			return "";
		string[] campos = ruta == "ultimasnovedades" ? camposNovedades : ruta == "ultimasnoticias" ? camposNoticias
			: ruta == "calendario" ? camposCalendario : ruta == "equipos" ? camposEquipos : camposEntradas;
		StringBuilder texto = new StringBuilder();
		foreach (JsonElement registro in Lista(contenido, ruta))
		{
			if (filtro != null && Texto(registro, filtro) != idUsuario.ToString())
				continue;
			texto.Append(Registro(registro, campos, baseImagenes));
			if (ruta == "calendario")
			{
				texto.Append('`');
				JsonElement[] hijos = Lista(registro, "uNContent_Hijos");
				if (hijos.Length == 0)
					texto.Append("NULL");
				foreach (JsonElement hijo in hijos)
					texto.Append(Registro(hijo, camposHijos, baseImagenes)).Append('~');
			}
			texto.Append('^');
		}
		return texto.ToString();
	}

	static string Registro(JsonElement registro, string[] campos, string baseImagenes)
	{
		return string.Join("|", campos.Select(campo =>
		{
			string valor = Texto(registro, campo);
			bool relativa = camposImagen.Contains(campo) && valor != "" && !valor.StartsWith("http://") && !valor.StartsWith("https://");
			return relativa ? baseImagenes + valor : valor;
		}));
	}

	static JsonElement[] Lista(JsonElement elemento, string nombre)
	{
		JsonElement lista;
		if (!elemento.TryGetProperty(nombre, out lista) || lista.ValueKind != JsonValueKind.Array)
			return new JsonElement[0];
		return lista.EnumerateArray().ToArray();
	}

	static string Texto(JsonElement elemento, string nombre)
	{
		JsonElement valor;
		if (!elemento.TryGetProperty(nombre, out valor) || valor.ValueKind == JsonValueKind.Null)
			return "";
		return valor.ValueKind == JsonValueKind.String ? valor.GetString() : valor.GetRawText();
	}

	static void Main(string[] args)
	{
		string prefijo = args.Length > 0 ? args[0] : "http://localhost:8080/";
		Servidor servidor = new Servidor(prefijo, AppContext.BaseDirectory);
		servidor.Iniciar();
		using JsonDocument documento = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "contenido.json")));
		string usuarios = string.Join(", ", Lista(documento.RootElement, "usuarios").Select(u => Texto(u, "usuario") + "/" + Texto(u, "clave") + " (id " + Texto(u, "idUsuario") + ")"));
		Console.WriteLine("Servidor de contenidos en " + prefijo + " - usuarios de ejemplo: " + usuarios);
		Thread.Sleep(Timeout.Infinite);
	}
}
