/*
 * Draws one ticket from an Entradas.UNContent record with immediate-mode GUI, so it only works
 * when called during an OnGUI pass. The background, title, code, localized state, event date and
 * bordered QR code go at fixed rects. When showInfo is set, a layout-stacked list follows below
 * them: address, physical address, price, schedule and general text, each after its localized
 * caption.
 */
using UnityEngine;

public class ShowTickets : MonoBehaviour
{
	public Rect rectaTicket;
	public Rect rectaTitulo;
	public Rect rectaCodigo;
	public Rect rectaEstado;
	public Rect rectaFecha;
	public Rect rectaQR;
	public Rect rectaInfo;

	public void ShowTicket(Entradas.UNContent entrada, bool showInfo)
	{
		MainInterface mi = ControlGeneral.instance.mainInterface;
		// The state with its spaces removed, plus "_Ticket", serves as both the localization key
		// and the style name; for example "En curso" gives "Encurso_Ticket".
		string estado = entrada.entrada_estado.Replace(" ", string.Empty) + "_Ticket";

		GUI.DrawTexture(rectaTicket, mi.recursosInterfaz.generalThirdBackground);
		GUI.Label(rectaTitulo, entrada.entrada_title.ToUpper(), "Title_Ticket");
		GUI.Label(rectaCodigo, entrada.entrada_codigo, "Codigo_Ticket");
		GUI.Label(rectaEstado, I2.Loc.ScriptLocalization.Get(estado), estado);
		GUI.Label(rectaFecha, entrada.entrada_fechaEvento, "TitleFecha_Ticket");
		MyGUI.ShadowDrawTexture(rectaQR, entrada.entrada_QRcode, 5, entrada.entrada_borderColor);

		if(showInfo)
		{
			// Only rectaInfo.y is used: it pushes the layout list down past the fixed-position
			// part of the ticket.
			GUILayout.Space(rectaInfo.y);
			GUILayout.Label(I2.Loc.ScriptLocalization.Get("Ticket_Direccion") + " " + entrada.evento_direccion, "Ticket_Info");
			GUILayout.Label(I2.Loc.ScriptLocalization.Get("Ticket_DireccionFisica") + " " + entrada.evento_direccionFisica, "Ticket_Info");
			GUILayout.Label(I2.Loc.ScriptLocalization.Get("Ticket_Precio") + " " + entrada.entrada_precio, "Ticket_Info");
			GUILayout.Label(I2.Loc.ScriptLocalization.Get("Ticket_Horarios") + " " + entrada.evento_horarios, "Ticket_Info");
			GUILayout.Label(entrada.evento_general, "Ticket_Info");
		}
	}
}
