namespace App.Packing
{
	public static class Transformer
	{
		/// <summary>
		/// Texture coordinates in the renderer's convention. MonoGame puts the origin at the top left,
		/// as TexCoords does, so they pass unchanged.
		/// </summary>
		public static Engine.TexCoords ToRenderCoords(Engine.TexCoords coords)
		{
			return coords;
		}
		public static Engine.TexCoords a(Engine.TexCoords coords) { return ToRenderCoords(coords); }
	}
}
