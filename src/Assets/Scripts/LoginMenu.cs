/*
 * Shows the login form unless a session was stored earlier, in which case it goes straight to
 * LoadContent. On Entrar, both fields are checked for text and then posted as a form to the
 * "login" query through ControlDB.Consultar. RespuestaLogin reads the reply. A positive id stores
 * the session and the user id in PlayerPrefs and calls ActivarMenu again, which now starts
 * loading. Any other reply leaves a localization key in mensaje, and that message is drawn under
 * the button on each frame.
 */
using UnityEngine;

public class LoginMenu : MonoBehaviour {
	public Rect rectaLogo;
	public Rect rectaUsuarioTexto;
	public Rect rectaUsuario;
	public Rect rectaClaveTexto;
	public Rect rectaClave;
	public Rect rectaBoton;
	public Rect rectaMensaje;

	private bool activo;
	private string usuario = string.Empty;
	private string clave = string.Empty;
	private string mensaje = string.Empty;

	public bool IsActiveMenu(){
		return activo;
	}

	public void ActivarMenu(){
		if(PlayerPrefs.GetInt("SesionIniciada") == 1){
			activo = false;
			ControlGeneral.instance.mainInterface.loadContent.ActivarMenu();
		}else{
			activo = true;
		}
	}

	public void MyOnGUI(){
		MainInterface mi = ControlGeneral.instance.mainInterface;
		GUI.DrawTexture(mi.rectaTotal, mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.Pagina_LoginInicial));
		GUI.DrawTexture(rectaLogo, mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.LogoUG));

		GUI.Label(rectaUsuarioTexto, I2.Loc.ScriptLocalization.Get("Login_Usuario"), "Login_Texto");
		// IMGUI returns the edited text, so it must be stored back every frame or typing is lost.
		usuario = GUI.TextField(rectaUsuario, usuario, "Login_Campo");
		GUI.Label(rectaClaveTexto, I2.Loc.ScriptLocalization.Get("Login_Clave"), "Login_Texto");
		clave = GUI.PasswordField(rectaClave, clave, '*', "Login_Campo");

		GUI.DrawTexture(rectaBoton, mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.Pagina_BotonLoginl));
		if(GUI.Button(rectaBoton, I2.Loc.ScriptLocalization.Get("Login_Entrar"), "Login_Boton")){
			// Only empty strings are rejected; a field holding just spaces counts as filled.
			if(usuario == string.Empty || clave == string.Empty){
				mensaje = "Login_RellenarCampos";
			}else{
				mensaje = string.Empty;
				WWWForm formulario = new WWWForm();
				formulario.AddField("usuario", usuario);
				formulario.AddField("clave", clave);
				// The retry count 0 is passed explicitly so that the form can go in as the fourth
				// argument.
				StartCoroutine(ControlGeneral.instance.controlDB.Consultar("login", RespuestaLogin, 0, formulario));
			}
		}

		if(mensaje != string.Empty){
			GUI.Label(rectaMensaje, I2.Loc.ScriptLocalization.Get(mensaje), "Login_Mensaje");
		}
	}

	private void RespuestaLogin(string respuesta){
		int idUsuario;
		// Consultar hands over an empty string after all its retries have failed.
		if(respuesta == string.Empty){
			mensaje = "Login_SinConexion";
		}else if(int.TryParse(respuesta, out idUsuario) && idUsuario > 0){
			PlayerPrefs.SetInt("SesionIniciada", 1);
			PlayerPrefs.SetInt("IdUsuario", idUsuario);
			// SesionIniciada is now 1, so this clears activo and starts LoadContent.
			ActivarMenu();
		}else{
			mensaje = "Login_Incorrecto";
		}
	}
}
