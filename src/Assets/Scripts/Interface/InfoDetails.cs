/*
 * Draws a full-page detail view: a header image with a truncated title, an optional publish date,
 * a back button and a body parsed from a '}'-separated markup string. The body is built into
 * textoCreado on one call and drawn from it on later calls, so for each new title the first call
 * shows no body. It is rebuilt when the title differs from lastTitle or textoCreado is empty. The
 * back button uses SendMessage to call the method named backMenuMethod on objeto, which is how the
 * list screens return to list mode.
 */
using UnityEngine;
using System;

public class InfoDetails : MonoBehaviour
{
	public Rect rectaImagen;
	public Rect rectaTitleImagen;
	public Rect rectaAlternativeImage;
	public Rect buttonVolverAtras;

	public int anchoTexto;

	/// <summary>
	/// Splits the incoming content into tokens and also separates the built pieces in textoCreado.
	/// </summary>
	private char separadorContenido = '}';
	
	public string lastTitle = string.Empty;
	public string textoCreado = string.Empty;

	public void ShowDetails(Texture2D imagenDestacada, string title, string content, string publicDate, string actionButton, Texture2D alternativeImage, GameObject objeto, string backMenuMethod)
	{
		GUI.DrawTexture(rectaImagen,imagenDestacada);
		GUI.DrawTexture(rectaTitleImagen,ControlGeneral.instance.mainInterface.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.listarProductos_Title));

		if(title.Length > 30)
		{
			// A 40-character title becomes its first 30 plus "..."; this shortened value is what
			// lastTitle stores and compares.
			title = title.Substring(0,30)+"...";
		}
		GUI.Label(rectaTitleImagen,title,"InfoDetails_Title");

		// Reserves layout space down to the image's bottom edge, so layout labels start below it.
		GUILayout.Space(rectaImagen.y+rectaImagen.height);
		
		if(publicDate != string.Empty)
		{
			GUILayout.Label(I2.Loc.ScriptLocalization.Get("PublicadoAFecha") + publicDate,"InfoDetails_PublicDate");
		}

		GUI.DrawTexture(buttonVolverAtras,ControlGeneral.instance.mainInterface.icons.GetIcon(Icons.iconosEnum.shortLeftArrow));
		if(GUI.Button(buttonVolverAtras,string.Empty,"EstiloEnBlanco"))
		{
			objeto.SendMessage(backMenuMethod);
		}
		
		// Builds textoCreado as "text|style}" pieces. h1-h6 take the next non-tag token as text
		// with style InfoDetails_Content_hN, the other listed tags add a space, and any other
		// token accumulates as plain text flushed with style InfoDetails_Content.
		if(lastTitle != title || textoCreado == string.Empty)
		{
			textoCreado = string.Empty;
		
			lastTitle = title;
			string limpiarCaptions = string.Empty;
			// Example: "Intro}h4}Title}More" splits into four tokens and builds
			// "Intro|InfoDetails_Content}Title|InfoDetails_Content_h4}More|InfoDetails_Content}".
			string[] textoDivisible =  content.Split(separadorContenido);
			for(int i = 0; i<textoDivisible.Length; i++)
			{
				switch(textoDivisible[i])
				{
				case "h1":
				case "h2":
				case "h3":
				case "h4":
				case "h5":
				case "h6":
					if(limpiarCaptions != string.Empty)
					{
						textoCreado += limpiarCaptions + "|InfoDetails_Content" + separadorContenido;
						limpiarCaptions = string.Empty;
					}

					string guardarestatus = textoDivisible[i];

					// Skips tag tokens right after a header, so in "h2}strong}Hi" the header text
					// is "Hi".
					for(;EsEtiqueta(textoDivisible[i+1]);i++)
					{
					}

					textoCreado += textoDivisible[i+1] + "|InfoDetails_Content_"+guardarestatus+separadorContenido;
					// Steps past the consumed header text, so the loop's increment lands on the
					// token after it.
					i++;
					break;
				case "strong":
				case "span":
				case "p":
				case "a":
				case "img":
				case "captionimg":
				case "caption":
				case "ol":
				case "li":
				case "em":
				case "div":
				case "[embed]":
				case "embed]":
					limpiarCaptions += " ";
					break;
				default:
					limpiarCaptions += textoDivisible[i];
					break;
				}
			}

			if(limpiarCaptions != string.Empty)
			{
				textoCreado += limpiarCaptions + "|InfoDetails_Content" + separadorContenido;
			}
		}
		else
		{
			string[] textoCreadoParaSacarLabels = textoCreado.Split(separadorContenido);
			
			// Stops before the last piece, which is the empty string after the trailing '}'.
			for(int i = 0; i<textoCreadoParaSacarLabels.Length-1; i++)
			{
				try
				{
					if(textoCreadoParaSacarLabels[i] != string.Empty)
					{
						// Text before '|' is the label and text after it is the GUI style name; a
						// piece with no '|' throws on [1], and the empty catch skips it.
						GUILayout.Label(textoCreadoParaSacarLabels[i].Split('|')[0],textoCreadoParaSacarLabels[i].Split('|')[1]);
					}
				}
				catch
				{
				}
			}

			if(actionButton != string.Empty)
			{
				try
				{
					GUILayout.Space(15);
					
					GUILayout.BeginHorizontal();
					if(GUILayout.Button(I2.Loc.ScriptLocalization.Get("MasInformacion"),"Details_ButtonText_Medium"))
					{
						Application.OpenURL(actionButton);
					}
					GUILayout.Label(ControlGeneral.instance.mainInterface.icons.GetIcon(Icons.iconosEnum.rightArrow),"Details_ButtonText_Icon");
					GUILayout.EndHorizontal();
				}
				catch
				{
				}

			}

			if(alternativeImage != null)
			{
				MyGUI.ShadowDrawTexture(rectaAlternativeImage,alternativeImage,3,new Color32(118,43,144,255));
			}
			
			try
			{
				// Bottom padding after the body.
				GUILayout.Space(260);
			}
			catch
			{
			}
		}

	}

	/// <summary>
	/// True for the header tokens and inline tag tokens, but not for "[embed]" or "embed]".
	/// </summary>
	private bool EsEtiqueta(string text)
	{
		switch(text)
		{
		case "h1":
		case "h2":
		case "h3":
		case "h4":
		case "h5":
		case "h6":
			
		case "strong":
		case "span":
		case "p":
		case "a":
		case "img":
		case "captionimg":
		case "caption":
		case "ol":
		case "li":
		case "em":
		case "div":
			return true;
		}
		return false;
	}
}
