using UnityEngine;

/// <summary>
/// Resizes a texture in place.
/// </summary>
public class TextureScale {

	public static void Bilinear (Texture2D texture, int newWidth, int newHeight) {
		Color[] source = texture.GetPixels ();
		int width = texture.width;
		int height = texture.height;
		Color[] result = new Color[newWidth * newHeight];
		float ratioX = (width - 1f) / Mathf.Max (newWidth - 1, 1);
		float ratioY = (height - 1f) / Mathf.Max (newHeight - 1, 1);

		for (int y = 0; y < newHeight; y++) {
			float sourceY = y * ratioY;
			int y0 = (int)sourceY;
			int y1 = Mathf.Min (y0 + 1, height - 1);
			float fractionY = sourceY - y0;
			for (int x = 0; x < newWidth; x++) {
				float sourceX = x * ratioX;
				int x0 = (int)sourceX;
				int x1 = Mathf.Min (x0 + 1, width - 1);
				float fractionX = sourceX - x0;
				Color top = Color.Lerp (source [y0 * width + x0], source [y0 * width + x1], fractionX);
				Color bottom = Color.Lerp (source [y1 * width + x0], source [y1 * width + x1], fractionX);
				result [y * newWidth + x] = Color.Lerp (top, bottom, fractionY);
			}
		}

		texture.Resize (newWidth, newHeight);
		texture.SetPixels (result);
		texture.Apply ();
	}
}
