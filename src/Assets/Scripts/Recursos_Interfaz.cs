/*
 * Supplies interface textures in two ways. Atlas images from ugapp_interface are looked up lazily
 * and cached by enum index, as the button resources do. Small solid-colour textures for
 * backgrounds are built in code.
 */
using UnityEngine;
using TexturePacker;

public class Recursos_Interfaz : MonoBehaviour {
	public enum Atlas{
		Background,				// 0
		Background_Bot,
		Background_Special,
		Background_Tot,
		LoadingBar_Dinamic,
		LoadingBar_Fixed,		// 5
		LogoUG,
		Pagina_BotonLoginl,
		Pagina_LoginInicial,
		listarProductos_Title,
		background_2			// 10
	}
	
	[System.Serializable]
	public class AtlasImages{
		public string imageName;
		[HideInInspector]
		public Texture2D texture;
	}
	
	public AtlasImages[] atlas_recursos;

	public Texture2D generalSecondBackground;
	public Texture2D generalAltSecondBackground;
	public Texture2D generalThirdBackground;

	/// <summary>
	/// The enum value is the array index, so atlas_recursos must follow enum order; a null entry
	/// triggers one atlas lookup that is then kept.
	/// </summary>
	public Texture2D LoadResource(Atlas texture){
		return 	atlas_recursos[((int)texture)].texture == null? GetImageFromAtlas(((int)texture), atlas_recursos[((int)texture)].imageName, "ugapp_interface"): atlas_recursos[((int)texture)].texture;
	}
	
	private Texture2D GetImageFromAtlas(int position, string imageName, string atlasName){
		return atlas_recursos[position].texture = TPackManager.getAtlas(atlasName).getUnityTexture(imageName);
	}

	/// <summary>
	/// Builds three 1x1 translucent textures meant to be stretched over areas. Alpha values of 25,
	/// 35 and 155 out of 255 give roughly 10%, 14% and 61% opacity.
	/// </summary>
	public void TexturasComplementarias(){
		generalSecondBackground = new Texture2D(1, 1, TextureFormat.RGBA32, false);
		generalSecondBackground.SetPixel(0, 0, new Color32(206,66,148,25));
		generalSecondBackground.Apply();

		generalAltSecondBackground = new Texture2D(1, 1, TextureFormat.RGBA32, false);
		generalAltSecondBackground.SetPixel(0, 0, new Color32(255,255,255,35));
		generalAltSecondBackground.Apply();

		generalThirdBackground = new Texture2D(1, 1, TextureFormat.RGBA32, false);
		generalThirdBackground.SetPixel(0, 0, new Color32(255,255,255,155));
		generalThirdBackground.Apply();
	}

	/// <summary>
	/// Makes a new texture on every call, which Calendario does once per parsed child entry.
	/// </summary>
	public static Texture2D GenerateColoredTexture(Color32 color){
		Texture2D coloredTexture = new Texture2D(1, 1, TextureFormat.RGBA32, false);
		coloredTexture.SetPixel(0, 0, color);
		coloredTexture.Apply();
		return coloredTexture;
	}
}
