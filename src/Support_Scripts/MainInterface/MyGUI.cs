/*
 * Static GUI helpers that draw a label or a texture with a coloured shadow.
 */
using UnityEngine;
using ExtendingAPI;

public class MyGUI : MonoBehaviour {
	
	public static void ShadowLabel(Rect position, string text, GUIStyle style, float shadowDistance, Color32 shadowColor){
		GUIStyle s = new GUIStyle(style);
			s.normal.textColor = shadowColor;
		Rect r2 = new Rect(position.x + shadowDistance, position.y + shadowDistance, position.width, position.height);
		// The shadow copy is drawn first so the real text lands on top.
		GUI.Label(r2,text,s);
		GUI.Label(position,text,style);
	}
	
	public static void ShadowDrawTexture(Rect position, Texture2D texture, float shadowSize, Color32 shadowColor){
		Texture2D image = new Texture2D(1, 1, TextureFormat.RGBA32, false);
		image.SetPixel(0, 0, shadowColor);
		image.Apply();
		GUI.DrawTexture(position, image);
		// The texture is inset by shadowSize on every side over a solid rectangle, giving a
		// border. A 100x50 rect with a size of 2 draws the texture at 96x46.
		GUI.DrawTexture(new Rect(position.x + shadowSize, position.y + shadowSize, position.width -(shadowSize * 2), position.height -(shadowSize * 2)), texture);
		Destroy(image);
	}
}
