using UnityEngine;

/// <summary>
/// Resamples a texture to a new size: mode 0 takes the nearest pixel, any other mode is bilinear.
/// </summary>
public class TextureUtil {

	public static Texture2D resizeTexture(Texture2D tex, int width, int height, int mode)
	{
		int sw = tex.width, sh = tex.height;
		Color[] src = tex.GetPixels();
		Color[] dst = new Color[width * height];
		for (int y = 0; y < height; y++) {
			// Pixel centres of the new texture mapped onto the source, clamped at the edges.
			float sy = System.Math.Clamp((y + 0.5f) * sh / height - 0.5f, 0f, sh - 1);
			for (int x = 0; x < width; x++) {
				float sx = System.Math.Clamp((x + 0.5f) * sw / width - 0.5f, 0f, sw - 1);
				if (mode == 0) {
					dst[y * width + x] = src[(int)(sy + 0.5f) * sw + (int)(sx + 0.5f)];
					continue;
				}
				int x0 = (int)sx, y0 = (int)sy;
				int x1 = System.Math.Min(x0 + 1, sw - 1), y1 = System.Math.Min(y0 + 1, sh - 1);
				float fx = sx - x0, fy = sy - y0;
				Color bottom = src[y0 * sw + x0] * (1 - fx) + src[y0 * sw + x1] * fx;
				Color top = src[y1 * sw + x0] * (1 - fx) + src[y1 * sw + x1] * fx;
				dst[y * width + x] = bottom * (1 - fy) + top * fy;
			}
		}
		Texture2D result = new Texture2D(width, height);
		result.SetPixels(dst);
		result.Apply();
		return result;
	}
}
