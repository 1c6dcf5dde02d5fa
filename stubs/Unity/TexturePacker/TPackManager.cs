// Stand-in of the TexturePacker importer plug-in: the atlases' art is missing, so each image is a blank placeholder texture named "atlas/image".
using UnityEngine;

namespace TexturePacker
{
	public static class TPackManager
	{
		public static TPackAtlas getAtlas(string atlasName) { return new TPackAtlas(atlasName); }
	}

	public class TPackAtlas
	{
		private readonly string nombre;

		public TPackAtlas(string nombre) { this.nombre = nombre; }

		public Texture2D getUnityTexture(string imageName)
		{
			return new Texture2D(4, 4, TextureFormat.RGBA32, false) { name = nombre + "/" + imageName };
		}
	}
}
