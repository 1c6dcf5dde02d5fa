/*
 * Draws the scrollable list of entries in data.unContent and, when one is chosen, hands it to
 * mi.infoDetails.ShowDetails for a full-page view. Update caches mi and, while the equipos tab is
 * active, passes scrollPosition through ControlVentana; MyOnGUI relies on that cached mi.
 * showingDetails is -1 in list mode and holds the chosen index otherwise. VolverAtrasButton, named
 * both in the header call and in the ShowDetails call, sets it back to -1. Each entry's shortened,
 * justified description is built once and stored back into the entry.
 */
using UnityEngine;

public class GUIEquipos : MonoBehaviour
{
	public Equipos data;
	
	private MainInterface mi;
	
	[HideInInspector]
	public Vector2 scrollPosition;
	
	/// <summary>
	/// Width passed to Herramientas.Justify when building the short description.
	/// </summary>
	public int contentSize;

	public Rect imageRect;
	
	public Rect iconPosition;
	public Rect iconButtonPosition;

	public int alturaGeneral = 100;

	private int showingDetails = -1;
	
	#region UNITY
	
	public void Update()
	{
		mi = ControlGeneral.instance.mainInterface;
		if(mi.menuPrincipal.actualActiveButton == MenuInferior.ActiveButtons.equipos)
		{
			scrollPosition = ControlGeneral.instance.ControlVentana(scrollPosition);
		}
	}
	
	public void MyOnGUI(int windowID)
	{
		if(data.unContent.Length >= 1)
		{
			GUI.DrawTexture(mi.rectaTotal,mi.recursosInterfaz.generalSecondBackground);

			int conta = 0;

			if(showingDetails != -1)
			{
				// In detail mode, background_2 is drawn over generalSecondBackground.
				GUI.DrawTexture(mi.rectaTotal,mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.background_2));
			}

			scrollPosition = GUILayout.BeginScrollView(scrollPosition);
			
			if(showingDetails != -1)
			{
				// The content starts with "h4}" plus the game line and "}". InfoDetails splits it
				// on '}' and renders that line with the InfoDetails_Content_h4 style, while the
				// description and player list follow as plain content. The empty publicDate means
				// no date line is shown.
				mi.infoDetails.ShowDetails(
					data.unContent[showingDetails].equipo_bigImage,
					data.unContent[showingDetails].equipo_name + " (" + data.unContent[showingDetails].equipo_Abrev +")",
					"h4}" + I2.Loc.ScriptLocalization.Get("JuegoEquipoOficial") + " " + data.unContent[showingDetails].equipo_Juego + "}\n" +
					data.unContent[showingDetails].equipo_descripcion + "\n\n" +
					I2.Loc.ScriptLocalization.Get("JugadoresEquipoOficial") + ": (Lider)" + data.unContent[showingDetails].jugador_LiderEquipo + ", " +
					data.unContent[showingDetails].jugador_2 + ", " +
					data.unContent[showingDetails].jugador_3 + ", " +
					data.unContent[showingDetails].jugador_4 + ", " +
					data.unContent[showingDetails].jugador_5,
					string.Empty,
					data.unContent[showingDetails].equipo_enlace,
					data.unContent[showingDetails].equipo_image,
					gameObject,"VolverAtrasButton");
			}
			else
			{
				GUILayout.BeginVertical();
				float totalSpaceY = 110;
				GUILayout.Space(totalSpaceY);

				for(int i = 0; i<data.unContent.Length; i++)
				{
					// Rows start at y 110 and step by alturaGeneral: with 100, row 0 is at 110 and
					// row 1 at 210.
					Rect suma = new Rect(0,totalSpaceY+(alturaGeneral*conta),0,0);
					
					// Even rows (0, 2, 4...) get the alternate band, drawn from 10 above the row
					// top, 640 wide and alturaGeneral high.
					if(conta%2 == 0)
					{
						GUI.DrawTexture(Herramientas.SumarRectas(suma,new Rect(0,-10,640,alturaGeneral)),mi.recursosInterfaz.generalAltSecondBackground);
					}
					
					MyGUI.ShadowDrawTexture(Herramientas.SumarRectas(suma,imageRect),data.unContent[i].equipo_image,5,new Color32(118,43,144,255));
					
					MyGUI.ShadowLabel(Herramientas.SumarRectas(suma,imageRect),data.unContent[i].equipo_name,"EquiposName",1,new Color32(0,0,0,155));

					// The cache is filled only while it is empty, so Justify runs once per entry.
					// A description over 120 characters keeps its first 120 plus "...": 200
					// characters become 123 before justification.
					if(data.unContent[i].article_content_jshort == string.Empty)
					{
						data.unContent[i].article_content_jshort = Herramientas.Justify(data.unContent[i].equipo_descripcion.Length>120 ? data.unContent[i].equipo_descripcion.Substring(0,120)+"...":data.unContent[i].equipo_descripcion,contentSize);		
					}
					GUI.Label(Herramientas.SumarRectas(suma,imageRect),data.unContent[i].article_content_jshort,"EquiposDescripcion");

					GUI.Label(Herramientas.SumarRectas(suma,iconPosition),I2.Loc.ScriptLocalization.Get("MasInformacion"),"EquiposMasInformacion");
					GUI.DrawTexture(Herramientas.SumarRectas(suma,iconPosition),mi.icons.GetIcon(Icons.iconosEnum.shortRightArrow_White));
					
					// Opening details resets the scroll so the view starts at the top.
					if(GUI.Button(Herramientas.SumarRectas(suma,iconButtonPosition),string.Empty,"EstiloEnBlanco"))
					{
						scrollPosition = new Vector2(0,0);
						ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
						showingDetails = i;
					}
					
					conta++;
					
					// Reserves layout height for the absolutely drawn row; with the leading 110
					// and trailing 180, this sets the scrollable extent.
					GUILayout.Space(alturaGeneral);
				}
				GUILayout.Space(180);
				GUILayout.EndVertical();
			}
			
			GUILayout.EndScrollView();
		}
		else
		{
			// With no entries only this label is drawn in the content area; the header and bottom
			// menu still follow.
			GUI.Label(mi.rectaTotal,I2.Loc.ScriptLocalization.Get("FaltaContenido_Equipos"),"EstiloFaltaContenido");
		}

		if(showingDetails != -1)
		{
			// Only detail mode gets a back arrow wired to VolverAtrasButton.
			mi.cabecera.MyOnGUI(mi,"LoadContent_MisEquipos",gameObject,Icons.iconosEnum.shortLeftArrow_White,Icons.iconosEnum.nulo,"VolverAtrasButton",string.Empty);
		}
		else
		{
			mi.cabecera.MyOnGUI(mi,"LoadContent_MisEquipos",gameObject,Icons.iconosEnum.nulo,Icons.iconosEnum.nulo,string.Empty,string.Empty);
		}
		mi.menuInferior.MyOnGUI(mi,mi.menuPrincipal.actualActiveButton);
	}

	public void VolverAtrasButton()
	{
		if(showingDetails != -1)
		{
			scrollPosition = new Vector2(0,0);
			ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
			showingDetails = -1;
		}
	}

	public void ResetShowData()
	{
		// Returns to list mode without resetting scrollPosition.
		showingDetails = -1;
	}
	
	#endregion
}
