/*
 * Draws a header bar in immediate-mode GUI: it draws the configured background textures, then the
 * localized title, then up to two icons. Each icon has an invisible button over it. A click sends
 * a SendMessage call with the given method name to the target object. The left icon also answers
 * the Escape key, and MainInterface.keyBackOn is shared so that only one send happens.
 */
using System;
using UnityEngine;

public class Cabeceras : MonoBehaviour
{
	public Rect posicionLeftIcon;
	public Rect posicionRightIcon;
	public Rect posicionTitle;
	public InterfazTextures[] interfazTextures;

	[Serializable]
	public class InterfazTextures
	{
		public string name = String.Empty;
		public Rect posicion;
		public Recursos_Interfaz.Atlas atlas; 
	}

	public void MyOnGUI(MainInterface mi, string title, GameObject objeto, Icons.iconosEnum leftIcon, Icons.iconosEnum rightIcon, string leftButtonMethod, string rightButtonMethod)
	{
		for(int i = 0; i < interfazTextures.Length; i++){
			GUI.DrawTexture(interfazTextures[i].posicion, mi.recursosInterfaz.LoadResource(interfazTextures[i].atlas));
		}

		GUI.Label(posicionTitle, I2.Loc.ScriptLocalization.Get(title), "Header_Title");
		
		if (leftIcon != Icons.iconosEnum.nulo)
		{
			GUI.DrawTexture(posicionLeftIcon, mi.icons.GetIcon(leftIcon));				
			if (GUI.Button(posicionLeftIcon, string.Empty, "EstiloEnBlanco"))
			{
				objeto.SendMessage (leftButtonMethod);
			}
			// GetKey stays true on every frame the key is held. This method only ever sets
			// keyBackOn, so Escape sends the left-button message once, until some other code
			// clears the flag.
			if (Input.GetKey(KeyCode.Escape) && !MainInterface.keyBackOn)
			{
				MainInterface.keyBackOn = true;
				objeto.SendMessage (leftButtonMethod);
			}
		}
		if (rightIcon != Icons.iconosEnum.nulo)
		{
			GUI.DrawTexture(posicionRightIcon, mi.icons.GetIcon(rightIcon));
			if (GUI.Button(posicionRightIcon, string.Empty, "EstiloEnBlanco"))
			{
				objeto.SendMessage(rightButtonMethod);
			}
		}
	}
}
