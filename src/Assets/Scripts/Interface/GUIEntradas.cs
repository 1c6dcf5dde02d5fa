/*
 * Draws the scrollable list of items in data.unContent inside a GUI window and, when one is
 * picked, a single-item view with arrows to step through the others. Update caches the main
 * interface in mi and, while the tickets tab is active, passes scrollPosition through
 * ControlVentana. mi is assigned only in Update, so MyOnGUI depends on Update having run first.
 * The private showingDetails switches the mode: -1 shows the list, and any other value is the
 * index being shown. The header is given this gameObject with the names VolverAtrasButton and
 * ChangeInfoBool, which reset or toggle that state.
 */
using UnityEngine;

public class GUIEntradas : MonoBehaviour
{
	public Entradas data;

	private MainInterface mi;

	public Texture2D ticketBackground;
	public Rect ticketRect;

	public Rect ticketStadoRect;
	public Rect codigoRect;
	public Rect titleRect;
	public Rect iconRect;
	public Rect rectButtonPosition;

	public Rect leftArrowPosition;
	public Rect rightArrowPosition;
	/// <summary>
	/// Passed to ShowTicket in detail mode, flipped by ChangeInfoBool, and cleared by
	/// VolverAtrasButton and ResetShowData.
	/// </summary>
	private bool showInfo = false;
	
	[HideInInspector]
	public Vector2 scrollPosition;

	public int alturaGeneral = 100;

	/// <summary>
	/// -1 means list mode; any other value is an index into data.unContent.
	/// </summary>
	private int showingDetails = -1;

	#region UNITY

	public void Update()
	{
		mi = ControlGeneral.instance.mainInterface;
		if(mi.menuPrincipal.actualActiveButton == MenuInferior.ActiveButtons.tickets)
		{
			scrollPosition = ControlGeneral.instance.ControlVentana(scrollPosition);
		}
	}
	
	public void MyOnGUI(int windowID)
	{
		// With zero items the scroll view is skipped and a localized missing-content label is
		// drawn instead.
		if(data.unContent.Length >= 1)
		{
			int conta = 0;

			GUI.DrawTexture(mi.rectaTotal,mi.recursosInterfaz.LoadResource(Recursos_Interfaz.Atlas.background_2));

			scrollPosition = GUILayout.BeginScrollView(scrollPosition);

			if(showingDetails != -1)
			{
				mi.showTickets.ShowTicket(data.unContent[showingDetails],showInfo);

				if(GUI.Button(leftArrowPosition,mi.icons.GetIcon(Icons.iconosEnum.shortLeftArrow),"EstiloEnBlanco"))
				{
					// The arrows wrap around. With 3 items, left from index 0 gives -1, which is
					// reset to 2; right from 2 gives 3, which is reset to 0.
					showingDetails--;
					if(showingDetails < 0)
					{
						showingDetails = data.unContent.Length-1;
					}
				}
				if(GUI.Button(rightArrowPosition,mi.icons.GetIcon(Icons.iconosEnum.shortRightArrow),"EstiloEnBlanco"))
				{
					showingDetails++;
					if(showingDetails > data.unContent.Length-1)
					{
						showingDetails = 0;
					}
				}
			}
			else
			{
				GUILayout.BeginVertical();
				float totalSpaceY = 110;
				GUILayout.Space(totalSpaceY);
				for(int i = 0; i<data.unContent.Length; i++)
				{
					// suma holds only the row's vertical offset, with zero width and height, and
					// is combined with each inspector rect. The offset is 110 plus alturaGeneral
					// per row already drawn, so with 100 the third row sits at y 310.
					Rect suma = new Rect(0,totalSpaceY+(alturaGeneral*conta),0,0);

					GUI.DrawTexture(Herramientas.SumarRectas(suma,ticketRect),ticketBackground);
					
					// A state string that matches none of the four cases draws no state label.
					switch(data.unContent[i].entrada_estado)
					{
					case "Not Checked In":
						GUI.Label(Herramientas.SumarRectas(suma,ticketStadoRect),I2.Loc.ScriptLocalization.Get("NotCheckedIn_Ticket"),"NotCkeckedIn_Ticket");
						break;
					case "Checked In":
						GUI.Label(Herramientas.SumarRectas(suma,ticketStadoRect),I2.Loc.ScriptLocalization.Get("CheckedIn_Ticket"),"CheckedIn_Ticket");
						break;
					case "Canceled":
						GUI.Label(Herramientas.SumarRectas(suma,ticketStadoRect),I2.Loc.ScriptLocalization.Get("Canceled_Ticket"),"Canceled_Ticket");
						break;
					case "Unpaid":
						GUI.Label(Herramientas.SumarRectas(suma,ticketStadoRect),I2.Loc.ScriptLocalization.Get("Unpaid_Ticket"),"Unpaid_Ticket");
						break;
					}

					GUI.Label(Herramientas.SumarRectas(suma,codigoRect),data.unContent[i].entrada_codigo,"Codigo_Ticket");

					GUI.Label(Herramientas.SumarRectas(suma,titleRect),data.unContent[i].entrada_title.ToUpper(),"Title_Ticket");
					GUI.Label(Herramientas.SumarRectas(suma,titleRect),data.unContent[i].evento_horarios,"TitleFecha_Ticket");

					GUI.DrawTexture(Herramientas.SumarRectas(suma,iconRect),mi.icons.GetIcon(Icons.iconosEnum.rightArrowDouble));
					
					// The scroll is zeroed and ControlVentana is reset before switching modes, so
					// the detail view opens at the top.
					if(GUI.Button(Herramientas.SumarRectas(suma,rectButtonPosition),string.Empty,"EstiloEnBlanco"))
					{
						scrollPosition = new Vector2(0,0);
						ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
						showingDetails = i;
					}
					
					conta++;
					
					// Absolute GUI drawing reserves no layout space. This Space, equal to the row
					// step, together with the leading 110 and trailing 120, gives the scroll view
					// its content height.
					GUILayout.Space(alturaGeneral);
				}
				GUILayout.Space(120);
				GUILayout.EndVertical();
			}
			
			GUILayout.EndScrollView();
		}
		else
		{
			GUI.Label(mi.rectaTotal,I2.Loc.ScriptLocalization.Get("FaltaContenido_Entradas"),"EstiloFaltaContenido");
		}

		if(showingDetails != -1)
		{
			// Only detail mode gets the back arrow and info icon, wired to VolverAtrasButton and
			// ChangeInfoBool.
			mi.cabecera.MyOnGUI(mi,"LoadContent_MisEntradas",gameObject,Icons.iconosEnum.shortLeftArrow_White,Icons.iconosEnum.infoBox,"VolverAtrasButton","ChangeInfoBool");
		}
		else
		{
			mi.cabecera.MyOnGUI(mi,"LoadContent_MisEntradas",gameObject,Icons.iconosEnum.nulo,Icons.iconosEnum.nulo,string.Empty,string.Empty);
		}
		mi.menuInferior.MyOnGUI(mi,mi.menuPrincipal.actualActiveButton);
	}

	public void VolverAtrasButton()
	{
		// Does nothing in list mode.
		if(showingDetails != -1)
		{
			scrollPosition = new Vector2(0,0);
			ControlGeneral.instance.ReiniciarControlVentana(scrollPosition);
			showingDetails = -1;
			showInfo = false;
		}
	}

	public void ChangeInfoBool()
	{
		showInfo = !showInfo;
	}

	/// <summary>
	/// Returns to list mode without resetting scrollPosition.
	/// </summary>
	public void ResetShowData()
	{
		showInfo = false;
		showingDetails = -1;
	}

	#endregion
}
