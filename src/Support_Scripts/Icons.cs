/*
 * Loads icon images from the ugapp_icons atlas and recolours them into the iconos array during
 * Iniciar. GetIcon by enum then reads that array by index.
 */
using UnityEngine;
using TexturePacker;

public class Icons : MonoBehaviour {
	public enum iconosEnum{
		nulo,  				// 0
		lockAlt,
		lockOpen,
		rightArrow,			// 3
		rightArrowBlack,
		rightArrowDouble,	// 5 
		shortLeftArrow,
		shortRightArrow,
		shortLeftArrow_White,// 8
		shortRightArrow_White,
		planoCalendar,		// 10
		infoBox,
		aumentarPlano,
		reducirPlano,
		exitAPP,			// 14
		logOut
	}
	[System.Serializable]
	public class Iconos{
		public string name = string.Empty;
		public string iconName =  string.Empty;
		public Color32 color;
		[HideInInspector]
		public Texture2D textura;
	}

	public Iconos[] iconos;

	public void Iniciar () {
		GetIcons(); //Está puesto antes de los demás recursos, que son lazy.
	}

	public Texture2D GetIcon(string iconName){
		return GetImageFromAtlas(iconName, "ugapp_icons");
	}

	private Texture2D GetImageFromAtlas(string imageName, string atlasName){
		return TPackManager.getAtlas(atlasName).getUnityTexture(imageName);
	}

	/// <summary>
	/// Changes the texture passed in, not a copy, and GetPixels32 needs it readable. A pixel with
	/// alpha 128 or more becomes the given colour, alpha included: alpha 127 is kept and 128 is
	/// replaced.
	/// </summary>
	public Texture2D ChangeColorTexture(Texture2D newTexture, Color color) {
		Texture2D texture = newTexture;
		Color32[] pix = texture.GetPixels32();
		for (int i = 0; i < pix.Length; i++) {
			if(pix[i].a >= 128){
				pix[i] = color;
			}
		}
		
		texture.SetPixels32(pix);
		texture.Apply();
		return texture;
	}

	private void GetIcons() {
		for (int i = 0; i < iconos.Length; i++) {
			iconos[i].textura = ChangeColorTexture(GetIcon(iconos[i].iconName),iconos[i].color);
		}
	}

	/// <summary>
	/// Returns null until Iniciar has run, and assumes iconos is listed in enum order.
	/// </summary>
	public Texture2D GetIcon(iconosEnum icono){
		return iconos[((int)icono)].textura;
	}
}
