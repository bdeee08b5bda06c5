/*
 * Resizes pixel data with bilinear interpolation: each output pixel maps back into the source by
 * (source size - 1) / new size and blends four neighbours, first along x on two rows, then between
 * the rows. The static overload resizes a copy of a texture and returns it through the ref
 * parameter; the instance overload takes a colour array and returns a new texture.
 */
using UnityEngine;

public class TextureScale
{
	public static void BilinearScaleTexture(ref Texture2D tex, int newWidth, int newHeight)
	{
		// The source must be CPU-readable for GetPixels below.
		Texture2D sc = UnityEngine.Object.Instantiate(tex);
		tex = null;
		UnityEngine.Object.Destroy(tex);
		tex = sc;

		var _texColors = tex.GetPixels();
		var newColors = new Color[newWidth * newHeight];
		// For example, going from 4 to 8 pixels gives 0.375, so x = 7 maps to 2.625 and blends
		// source pixels 2 and 3 with weight 0.625. Since x < newWidth, xFloor + 1 stays at most
		// width - 1; rows behave the same way.
		float ratioX = 1.0f / ((float)newWidth / (tex.width - 1));
		float ratioY = 1.0f / ((float)newHeight / (tex.height - 1));
		var w = tex.width;
		var w2 = newWidth;
		for (var y = 0; y < newHeight; y++)
		{
			int yFloor = (int)Mathf.Floor(y * ratioY);
			var y1 = yFloor * w;
			var y2 = (yFloor + 1) * w;
			var yw = y * w2;

			for (var x = 0; x < newWidth; x++)
			{
				int xFloor = (int)Mathf.Floor(x * ratioX);
				var xLerp = x * ratioX - xFloor;
				Color topColor = ColorLerpUnclamped(_texColors[y1 + xFloor], _texColors[y1 + xFloor + 1], xLerp);
				Color bottomColor = ColorLerpUnclamped(_texColors[y2 + xFloor], _texColors[y2 + xFloor + 1], xLerp);
				newColors[yw + x] = ColorLerpUnclamped(topColor, bottomColor, y * ratioY - yFloor);
			}
		}

		// Resize sets the new size first, because SetPixels needs exactly newWidth * newHeight
		// colours; Apply then uploads them.
		tex.Resize(newWidth, newHeight);
		tex.SetPixels(newColors);
		tex.Apply();

		_texColors = null;
		newColors = null;

		Resources.UnloadUnusedAssets();
	}

	/// <summary>
	/// The weight is not clamped, but the callers here only pass values in [0, 1).
	/// </summary>
	private static Color ColorLerpUnclamped(Color c1, Color c2, float value)
	{
		return new Color(c1.r + (c2.r - c1.r) * value,
						  c1.g + (c2.g - c1.g) * value,
						  c1.b + (c2.b - c1.b) * value,
						  c1.a + (c2.a - c1.a) * value);
	}

    public Texture2D ScaleTextureBilinear(Texture2D originalTexture1, float scaleFactor)
    {
        return originalTexture1;
    }

	/// <summary>
	/// _texColors must hold oriwidth entries per row, row by row, as GetPixels returns them.
	/// </summary>
	public  Texture2D BilinearScaleTexture(Color[] _texColors, int newWidth, int newHeight,int oriwidth,int oldheight)
    {
        var newColors = new Color[newWidth * newHeight];
        float ratioX = 1.0f / ((float)newWidth / (oriwidth - 1));
        float ratioY = 1.0f / ((float)newHeight / (oldheight - 1));
        var w = oriwidth;
        var w2 = newWidth;
        for (var y = 0; y < newHeight; y++)
        {
            int yFloor = (int)Mathf.Floor(y * ratioY);
            var y1 = yFloor * w;
            var y2 = (yFloor + 1) * w;
            var yw = y * w2;

            for (var x = 0; x < newWidth; x++)
            {
                int xFloor = (int)Mathf.Floor(x * ratioX);
                var xLerp = x * ratioX - xFloor;
                Color topColor = ColorLerpUnclamped(_texColors[y1 + xFloor], _texColors[y1 + xFloor + 1], xLerp);
                Color bottomColor = ColorLerpUnclamped(_texColors[y2 + xFloor], _texColors[y2 + xFloor + 1], xLerp);
                newColors[yw + x] = ColorLerpUnclamped(topColor, bottomColor, y * ratioY - yFloor);
            }
        }

        Texture2D sc = new Texture2D(newWidth, newHeight);
        sc.SetPixels(newColors);
        sc.Apply();

        _texColors = null;
        newColors = null;

        return sc;
    }
}
