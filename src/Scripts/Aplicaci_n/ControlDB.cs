/*
 * Requests urlServidor + consulta with WWW, as a POST when a form is given and a GET otherwise,
 * and passes the reply text to the callback. On an error it waits tiempo_entre_consultas real-time
 * seconds and starts a fresh copy of itself with the count raised by one. With the limit at 3 that
 * makes four attempts in all. After the last attempt fails, it logs the failure and passes an
 * empty string instead.
 */
using UnityEngine;
using System;
using System.Collections;

public class ControlDB : MonoBehaviour
{
	public string urlServidor = "http://localhost:8080/";
	public float tiempo_entre_consultas = 1f;
	public int limiteRepeticionesProceso = 3;

	public IEnumerator Consultar(string consulta, Action<string> respuesta, int vecesRepetido = 0, WWWForm formulario = null)
	{
		WWW www = formulario == null ? new WWW(urlServidor + consulta) : new WWW(urlServidor + consulta, formulario);
		yield return www;
		if (www.error != null){
			yield return ControlGeneral.instance.WaitForRealSeconds(tiempo_entre_consultas);
			if(vecesRepetido < limiteRepeticionesProceso){
				// The retry is a new coroutine on this component, so a caller yielding on this one
				// resumes now, before the retry's answer.
				StartCoroutine(Consultar(consulta, respuesta, vecesRepetido + 1, formulario));
			}else{
				Consola.LogError(gameObject,"Consultar","Tras fallar varias veces, no se ha obtenido respuesta de \"" + consulta + "\" con el error " + www.error);
				respuesta(string.Empty);
			}
		}
		else{
			respuesta(www.text);
		}
		// Reached after either branch, so the request is disposed whether it failed or succeeded.
		www.Dispose();
	}
}
