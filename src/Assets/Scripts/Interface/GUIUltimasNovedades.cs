/*
 * Shows the main feed of articles in data.unContent as full-width image rows, a detail view
 * through mi.infoDetails, and an exit menu opened from the header. Update caches mi and drives
 * scrollPosition through ControlVentana only while the urano tab is active. MyOnGUI picks one of
 * three modes. When menuExitAPP is set, the exit menu replaces the feed and the bottom menu is
 * hidden; otherwise showingDetails chooses between the list (-1) and the chosen article. The list
 * header's left icon calls ExitOutLoginAPP, and the detail header's calls VolverAtrasButton.
 */
using UnityEngine;

public class GUIUltimasNovedades : MonoBehaviour
{
	public UltimasNovedades data;
	
	private MainInterface mi;

	/// <summary>
	/// Inspector offset added to each row top for the title banner, and that banner's height.
	/// </summary>
	public float headerTitleBXPostion;
	public float headerTitleBSize;

	/// <summary>
	/// Offsets added to each row top for the arrow icon and for its button.
	/// </summary>
	public float iconYPosition;
	public float buttonYPosition;
	
	[HideInInspector]
	public Vector2 scrollPosition;

	public int alturaContenido = 256;

	private int showingDetails = -1;

	/// <summary>
	/// When set, MyOnGUI draws only the exit menu and the header.
	/// </summary>
	public bool menuExitAPP;
	public Rect rectaSalir;
	public Rect rectaLogOut;
	public Rect rectaCancel;

	#region UNITY

	public void Update()
	{
		mi = ControlGeneral.instance.mainInterface;
		if(mi.menuPrincipal.actualActiveButton == MenuInferior.ActiveButtons.urano)
		{
			scrollPosition = ControlGeneral.instance.ControlVentana(scrollPosition);
		}
	}
	
	public void MyOnGUI(int windowID)
	{
		int conta = 0;

		if(menuExitAPP)
		{
			MenuExitAPP();
		}
		else
		{
			if(showingDetails != -1)
			{
				GUI.DrawTexture(mi.rectaTotal,mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.background_2));
			}

			scrollPosition = GUILayout.BeginScrollView(scrollPosition);
			
			if(showingDetails != -1)
			{
				// Passes article_ActionButton, which ShowDetails turns into a button that opens it
				// with Application.OpenURL; the empty date hides the date line.
				mi.infoDetails.ShowDetails(data.unContent[showingDetails].article_image,data.unContent[showingDetails].article_title,data.unContent[showingDetails].article_contentInt,string.Empty,data.unContent[showingDetails].article_ActionButton,null,gameObject,"VolverAtrasButton");
			}
			else
			{
				GUILayout.BeginVertical();
				GUILayout.Space(84);
				
				for(int i = 0; i<data.unContent.Length; i++)
				{
					// Rows step by alturaContenido. Images start 84 down, while the banner, title,
					// icon and button use only conta*alturaContenido plus their own offsets.
					GUI.DrawTexture(new Rect(0,84+(conta*alturaContenido),mi.menuPrincipal.posicion_ventana.width,alturaContenido),data.unContent[i].article_image);
					GUI.DrawTexture(new Rect(0,(conta*alturaContenido)+headerTitleBXPostion,mi.menuPrincipal.posicion_ventana.width,headerTitleBSize),mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.listarProductos_Title));
					
					// Titles of up to 22 characters use Productos_Title; longer ones use
					// Productos_Biggest_Title.
					GUI.Label(new Rect(0,conta*alturaContenido,mi.menuPrincipal.posicion_ventana.width,alturaContenido),data.unContent[i].article_title.ToUpper(),data.unContent[i].article_title.Length <= 22 ? "Productos_Title" : "Productos_Biggest_Title");
					
					GUI.DrawTexture(new Rect(570,conta*alturaContenido+iconYPosition,50,50),mi.icons.GetIcon(Icons.iconosEnum.rightArrowBlack));
					
					if(GUI.Button(new Rect(520,conta*alturaContenido+buttonYPosition,120,70),string.Empty,"EstiloEnBlanco"))
					{
						scrollPosition = new Vector2(0,0);
						ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
						showingDetails = i;
					}
					
					conta++;
					
					GUILayout.Space(alturaContenido);
				}
				GUILayout.Space(160);
				GUILayout.EndVertical();
			}
			
			GUILayout.EndScrollView();
		}

		if(showingDetails != -1)
		{
			mi.cabecera.MyOnGUI(mi,"Title_MimeNo",gameObject,Icons.iconosEnum.shortLeftArrow_White,Icons.iconosEnum.nulo,"VolverAtrasButton",string.Empty);
		}
		else
		{
			// In list mode the left icon is exitAPP and opens the exit menu through
			// ExitOutLoginAPP.
			mi.cabecera.MyOnGUI(mi,"Title_MimeNo",gameObject,Icons.iconosEnum.exitAPP,Icons.iconosEnum.nulo,"ExitOutLoginAPP",string.Empty);
		}

		if(!menuExitAPP)
		{
			mi.menuInferior.MyOnGUI(mi,mi.menuPrincipal.actualActiveButton);
		}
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

	public void ExitOutLoginAPP()
	{
		menuExitAPP = true;
	}

	public void MenuExitAPP()
	{
		if(GUI.Button(rectaSalir,I2.Loc.ScriptLocalization.Get("MenuExit_ButtonSalir"),"MenuExit_ButtonSalir"))
		{
			Application.Quit();
		}
		
		if(GUI.Button(rectaLogOut,I2.Loc.ScriptLocalization.Get("MenuExit_ButtonLogOut"),"MenuExit_ButtonSalir"))
		{
			// Clearing SesionIniciada before quitting is the only difference between log out and
			// plain exit.
			PlayerPrefs.SetInt("SesionIniciada",0);
			Application.Quit();
		}
		
		if(GUI.Button(rectaCancel,I2.Loc.ScriptLocalization.Get("MenuExit_ButtonCancel"),"MenuExit_ButtonSalir"))
		{
			// Cancel only clears the flag, so showingDetails and the scroll are unchanged and the
			// previous view returns.
			menuExitAPP = false;
		}
	}

	#endregion
}
