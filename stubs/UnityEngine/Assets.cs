// Stands in for the Unity engine: Resources (files under <output>/Resources), TextAsset, Texture, Texture2D, Material.
using System.Collections.Generic;
using System.IO;
using StbImageSharp;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		// path has no extension: <path>.json or .txt gives a TextAsset, <path>.png a Texture2D; null when absent.
		public static Object Load(string path, System.Type systemTypeInstance)
		{
			// Unity loads from assets packed into the build and handles every asset type, while
			// this stub reads loose files under Resources beside the program and knows only text
			// and PNG.
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				foreach (string ext in new[] { ".json", ".txt" })
					if (File.Exists(file + ext)) return new TextAsset(File.ReadAllText(file + ext)) { name = name };
			if (systemTypeInstance.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png"))
				return Texture2D.FromPng(File.ReadAllBytes(file + ".png"), name);
			return null;
		}
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	// Pixels are kept row by row from the bottom-left corner, as Unity's GetPixels gives them.
	public class Texture2D : Texture
	{
		Color[] mPixels;
		public TextureFormat format { get; private set; }

		public Texture2D(int width, int height) : this(width, height, TextureFormat.ARGB32, true) { }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
			this.width = width;
			this.height = height;
			this.format = format;
			mPixels = new Color[width * height];
			if (format == TextureFormat.RGB24) System.Array.Fill(mPixels, Color.black);
		}

		internal static Texture2D FromPng(byte[] png, string name)
		{
			ImageResult img = ImageResult.FromMemory(png, ColorComponents.RedGreenBlueAlpha);
			bool alpha = img.SourceComp == ColorComponents.GreyAlpha || img.SourceComp == ColorComponents.RedGreenBlueAlpha;
			Texture2D tex = new Texture2D(img.Width, img.Height, alpha ? TextureFormat.ARGB32 : TextureFormat.RGB24, false) { name = name };
			for (int y = 0; y < img.Height; y++)
				for (int x = 0; x < img.Width; x++)
				{
					int i = ((img.Height - 1 - y) * img.Width + x) * 4;	// the file's rows run top-down
					tex.mPixels[y * img.Width + x] = new Color(img.Data[i] / 255f, img.Data[i + 1] / 255f, img.Data[i + 2] / 255f, img.Data[i + 3] / 255f);
				}
			return tex;
		}

		// Coordinates outside the texture repeat (Unity's default wrap mode).
		public Color GetPixel(int x, int y)
		{
			x = ((x % width) + width) % width;
			y = ((y % height) + height) % height;
			return mPixels[y * width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (x < 0 || y < 0 || x >= width || y >= height) return;
			if (format == TextureFormat.RGB24) color.a = 1;
			mPixels[y * width + x] = color;
		}

		public Color[] GetPixels() { return (Color[])mPixels.Clone(); }

		public void SetPixels(Color[] colors)
		{
			if (colors.Length < mPixels.Length) throw new System.ArgumentException("SetPixels needs width*height colors");
			for (int i = 0; i < mPixels.Length; i++) SetPixel(i % width, i / width, colors[i]);
		}

		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)System.MathF.Floor(x), y0 = (int)System.MathF.Floor(y);
			float fx = x - x0, fy = y - y0;
			Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), fx);
			Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), fx);
			return Color.Lerp(bottom, top, fy);
		}

		// Copies from the stand-in screen (Screen.width x Screen.height), which is blank: opaque black.
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
			for (int y = 0; y < (int)source.height; y++)
				for (int x = 0; x < (int)source.width; x++)
				{
					int sx = (int)source.x + x, sy = (int)source.y + y;
					if (sx >= 0 && sy >= 0 && sx < Screen.width && sy < Screen.height) SetPixel(destX + x, destY + y, Color.black);
				}
		}

		// Uploads to the GPU in Unity; the stand-in has no GPU copy.
		public void Apply() { }
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> mOffsets = new Dictionary<string, Vector2>();
		readonly Dictionary<string, Vector2> mScales = new Dictionary<string, Vector2>();
		public Texture mainTexture;
		public void SetTextureOffset(string propertyName, Vector2 offset) { mOffsets[propertyName] = offset; }
		public void SetTextureScale(string propertyName, Vector2 scale) { mScales[propertyName] = scale; }
		public Vector2 GetTextureOffset(string propertyName) { return mOffsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
		public Vector2 GetTextureScale(string propertyName) { return mScales.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.one; }
	}
}
