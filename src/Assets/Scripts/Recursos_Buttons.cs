/*
 * Serves button textures from the ugapp_buttons atlas. Each texture is fetched only on its first
 * request and then cached in atlas_recursos. PreCargarImagenes warms the cache for the four
 * highlighted icons one frame after it starts.
 */
using UnityEngine;
using System.Collections;
using TexturePacker;

public class Recursos_Buttons : MonoBehaviour {
	public enum Atlas{
		calendarIconNormal,		// 0
		calendarIconOn,
		cupIconNormal,
		cupIconOn,
		menuNoSelectedButton,
		menuSelectedButton,		// 5
		menuUranoNormal,
		newsIconNormal,
		newsIconOn,
		ticketIconNormal,
		ticketIconOn			// 10
	}
	[System.Serializable]
	public class AtlasImages{
		public string imageName;
		[HideInInspector]
		public Texture2D texture;
	}
	
	public AtlasImages[] atlas_recursos;

	/// <summary>
	/// The enum value is used as the array index, so atlas_recursos must list its images in enum
	/// order, with at least 11 entries.
	/// </summary>
	public Texture2D LoadResource(Atlas texture){
		return 	atlas_recursos[((int)texture)].texture == null? GetImageFromAtlas(((int)texture), atlas_recursos[((int)texture)].imageName, "ugapp_buttons"): atlas_recursos[((int)texture)].texture;
	}
	
	private Texture2D GetImageFromAtlas(int position, string imageName, string atlasName){
		return atlas_recursos[position].texture = TPackManager.getAtlas(atlasName).getUnityTexture(imageName);
	}
	
	public IEnumerator PreCargarImagenes(){
		yield return null;
		LoadResource(Atlas.calendarIconOn);
		LoadResource(Atlas.cupIconOn);
		LoadResource(Atlas.newsIconOn);
		LoadResource(Atlas.ticketIconOn);
		yield break;
	}
}
