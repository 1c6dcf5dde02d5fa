/*
 * Renders a scrollable feed of articles from data.unContent, each with an image, an upper-cased
 * title, a justified excerpt and a button that opens the article in mi.infoDetails. Update caches
 * mi and drives scrollPosition through ControlVentana only while the news tab is active; MyOnGUI
 * uses that cached mi. showingDetails is -1 for the feed and holds the opened article's index
 * otherwise, and VolverAtrasButton returns to the feed. There is no empty branch here: with zero
 * articles, only the padding is laid out.
 */
using UnityEngine;

public class GUIUltimasNoticias : MonoBehaviour
{
	public UltimasNoticias data;
	
	private MainInterface mi;

	[HideInInspector]
	public Vector2 scrollPosition;

	/// <summary>
	/// Image height of each article; each row is this plus 300 tall.
	/// </summary>
	public int alturaContenido = 256;
	/// <summary>
	/// Width passed to Herramientas.Justify for the excerpt.
	/// </summary>
	public int justifySize = 100;

	private int showingDetails = -1;

	#region UNITY
	
	public void Update()
	{
		mi = ControlGeneral.instance.mainInterface;
		if(mi.menuPrincipal.actualActiveButton == MenuInferior.ActiveButtons.news)
		{
			scrollPosition = ControlGeneral.instance.ControlVentana(scrollPosition);
		}
	}

	public void MyOnGUI(int windowID)
	{
		int conta = 0;

		if(showingDetails != -1)
		{
			GUI.DrawTexture(mi.rectaTotal,mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.background_2));
		}
		
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);

		if(showingDetails != -1)
		{
			// Passes the publish date, so ShowDetails adds a date line; there is no action button
			// or alternative image.
			mi.infoDetails.ShowDetails(data.unContent[showingDetails].article_image,data.unContent[showingDetails].article_title,data.unContent[showingDetails].article_contentInt,data.unContent[showingDetails].article_publicDate,string.Empty,null,gameObject,"VolverAtrasButton");
		}
		else
		{
			GUILayout.BeginVertical();
			float totalSpaceY = 130;
			GUILayout.Space(totalSpaceY);
			
			for(int i = 0; i<data.unContent.Length; i++)
			{
				// Offset of the row from the 130 top. With alturaContenido 256, conta 1 gives 556,
				// so the second row starts at 686.
				float conta2 = (conta*alturaContenido)+(conta*300);
				
				// Odd rows get the alternate band, starting 20 above the row and covering the full
				// row height.
				if(conta%2 != 0)
				{
					GUI.DrawTexture(new Rect(0,-20+(totalSpaceY+(conta2)),640,alturaContenido+300),mi.recursosInterfaz.generalAltSecondBackground);
				}
				
				MyGUI.ShadowDrawTexture(new Rect(20,totalSpaceY+(conta2),600,(float)alturaContenido+0),data.unContent[i].article_image,5,new Color32(118,43,144,255));
				
				
				// Titles of 30 characters or fewer use the medium style; longer ones use the
				// biggest-title style.
				GUI.Label(new Rect(0,totalSpaceY+(conta2),mi.menuPrincipal.posicion_ventana.width,alturaContenido+280),data.unContent[i].article_title.ToUpper(),data.unContent[i].article_title.Length <= 30 ? "Productos_Title_Medium" : "Productos_Biggest_Title_Medium");

				if(data.unContent[i].article_content_jshort == string.Empty)
				{
					// Built once while the cache is empty. Newlines become spaces only when the
					// content exceeds 150 characters and is cut to 150 plus "...".
					data.unContent[i].article_content_jshort = Herramientas.Justify(data.unContent[i].article_content.Length>150 ? data.unContent[i].article_content.Substring(0,150).Replace("\n"," ")+"...":data.unContent[i].article_content,justifySize);		
				}
				GUI.Label(new Rect(0,totalSpaceY+(conta2),mi.menuPrincipal.posicion_ventana.width,alturaContenido+280),data.unContent[i].article_content_jshort,"Productos_TitleContent_Medium");

				// The label, arrow and button sit 480 to 485 below the row top, under the image.
				GUI.Label(new Rect(170,totalSpaceY+(conta2)+480,300,70),I2.Loc.ScriptLocalization.Get("MasInformacion"),"Productos_ButtonText_Medium");
				GUI.DrawTexture(new Rect(400,totalSpaceY+(conta2)+485,50,50),mi.icons.GetIcon(Icons.iconosEnum.rightArrow));

				if(GUI.Button(new Rect(170,totalSpaceY+(conta2)+480,300,70),string.Empty,"EstiloEnBlanco"))
				{
					scrollPosition = new Vector2(0,0);
					ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
					showingDetails = i;
				}
				
				// Must equal the row step used in conta2, so the layout height matches the drawn
				// rows.
				GUILayout.Space(alturaContenido+300);
				
				conta++;
			}
			GUILayout.Space(120);
			GUILayout.EndVertical();
		}
		
		GUILayout.EndScrollView();

		if(showingDetails != -1)
		{
			mi.cabecera.MyOnGUI(mi,"LoadContent_UltimasNoticias",gameObject,Icons.iconosEnum.shortLeftArrow_White,Icons.iconosEnum.nulo,"VolverAtrasButton",string.Empty);
		}
		else
		{
			mi.cabecera.MyOnGUI(mi,"LoadContent_UltimasNoticias",gameObject,Icons.iconosEnum.nulo,Icons.iconosEnum.nulo,string.Empty,string.Empty);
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
		showingDetails = -1;
	}

	#endregion
}
