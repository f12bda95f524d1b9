/*
 * Holds the paint overlay on this object's material: an Alpha8 texture of passive material and
 * void, and an RGB stress texture refreshed from game results. UpdateTextureDiminsions must run
 * first, since it creates both textures at power-of-two sizes and binds the PassiveElements grid
 * that the pixel setters write. Painting goes through UpdatePixelColor, which changes the grid
 * cell and the texture pixel together. Callers then call Apply, so many pixel writes share one
 * upload.
 */
using UnityEngine;

public class PainterCanvas : MonoBehaviour
{
	/// <summary>
	/// These are replaced by power-of-two sizes in UpdateTextureDiminsions, while width and height
	/// hold the grid size actually drawn.
	/// </summary>
	public int textureWidth = 128, textureHeight = 128;
	private int width, height;

	#region Properties

	public int Width { get { return width; } }

	public int Height { get { return height; } }

	#endregion

	private Texture2D texture;
	private Texture2D textureStress;

	/// <summary>
	/// Taken from the model in UpdateTextureDiminsions and kept in step with the overlay texture by
	/// UpdatePixelColor.
	/// </summary>
	public PassiveElements passiveBlock;

	/// <summary>
	/// Last and total stress-update times and the number of updates, written only by
	/// UpdateStrainTexture.
	/// </summary>
	public float	updateTime;
	public int		updates;
	public float	updateTimeTotal;

	private GameController gameController;
	public  LinePainter<PassiveElementType> linePainter;

	void Awake()
	{
		gameController = (GameController) FindObjectOfType(typeof(GameController));
		// Lines are drawn through LinePainterSetPixel, so each painted pixel passes the same
		// checks as a single pixel.
		linePainter = new LineSquarePainter<PassiveElementType>(LinePainterSetPixel);
		if(gameController)
		{
			gameController.GameResultUpdates += UpdateStrainTexture;
		}
	}

	private void UpdateStrainTexture(TopologyOptimizationGameResult res)
	{
		// Only the width by height corner of the padded texture is written, so res.stressColor
		// must hold width*height colors.
		textureStress.SetPixels(0, 0, width, height, res.stressColor);
		textureStress.Apply();
		updateTime = res.time;
		updateTimeTotal += res.time;
		updates++;
	}

	public bool GetPoint (Vector3 position, out Vec2i point, int allowedOffset = 0)
	{
		Vector3 clickedPoint = Camera.main.ScreenToWorldPoint(position);

		// World x and y are divided by the grid size, so the canvas spans world 0..width and
		// 0..height; a click at world (3.7, 2.2) ends up as pixel (3, 2).
		Vector2 uv = new Vector2(clickedPoint.x / width, clickedPoint.y / height);

		point = UVToPixel(uv);

		// allowedOffset accepts points up to that many cells outside the grid on every side.
		return point.x >= -allowedOffset && point.x < width + allowedOffset && point.y >= -allowedOffset && point.y < height + allowedOffset;
	}

	private Vec2i UVToPixel (Vector2 uv)
	{
		// Multiplying by textureWidth and then by width/textureWidth cancels out, so the result is
		// floor(uv * width); the Min caps it at the texture size, not the grid size.
		uv.x *= textureWidth;
		uv.y *= textureHeight;

		return new Vec2i
		{
			x = Mathf.Min(textureWidth, Mathf.FloorToInt(uv.x * ((float)width / (float)textureWidth))),
			y = Mathf.Min(textureHeight, Mathf.FloorToInt(uv.y * ((float)height / (float)textureHeight)))
		};
	}

	public void UpdateTextureDiminsions(int width, int height, TopOptModel model, bool initialFill)
	{
		this.width = width;
		this.height = height;
		
		// A 100 by 60 grid gets a 128 by 64 texture, and mainTextureScale below shows only the
		// used 100/128 by 60/64 part.
		this.textureWidth = Mathf.NextPowerOfTwo(width);
		this.textureHeight = Mathf.NextPowerOfTwo(height);

		// The textures of an earlier size are freed before they are replaced.
		Destroy(texture);
		// The stress texture is created again below at the new size.
		Destroy(textureStress);
		texture = new Texture2D(textureWidth, textureHeight, TextureFormat.Alpha8, false);

		texture.name = "Overlay texture";
		texture.filterMode = FilterMode.Point;
		texture.wrapMode = TextureWrapMode.Clamp;

		if(initialFill)
		{
			Debug.LogWarning("Initial fill");
			Color[] parsedImage = new Color[textureWidth * textureHeight];
			for(int i = 0; i < parsedImage.Length; i++)
			{
				parsedImage[i] = Color.white;
			}
			texture.SetPixels(parsedImage);
			texture.Apply();
		}

		textureStress = new Texture2D(textureWidth, textureHeight, TextureFormat.RGB24, false);

		textureStress.name = "Stress texture";
		textureStress.filterMode = FilterMode.Point;
		textureStress.wrapMode = TextureWrapMode.Clamp;

		renderer.material.mainTexture = texture;
		renderer.material.mainTextureScale = new Vector2(((float)width/(float)textureWidth),((float)height/(float)textureHeight));
		// Binds the stress texture to the material's _StressTex property.
		renderer.material.SetTexture("_StressTex", textureStress);
		this.passiveBlock = model.PassiveElements;
		// Redraws the overlay from the new grid; the CanvasBorder component must be on the same
		// object.
		UpdateTextureContent();
		CanvasBorder cb = GetComponent<CanvasBorder>();
		cb.DoStart();
	}

	public void UpdateMainTexture(float[] array)
	{
		Color[] parsedImage = new Color[this.width * this.height];
		for(int i = 0; i < array.Length; i++)
		{
			// The input is column-major (x*height + y) and SetPixels wants row-major, so with
			// width 3 and height 2, i = 4 gives x 1, y 1 and reads array[3]; array should hold
			// width*height values.
			int x = i % width;
			int y = i / width;
			int inversei = x * height + y;
			float content = array[inversei];
			parsedImage[i] = new Color(content, content, content, content);
		}
		texture.SetPixels(0, 0, width, height, parsedImage);
		texture.Apply();
	}

	public void UpdateTextureContent()
	{
		Color[] parsedImage = new Color[textureWidth * textureHeight];

		// A new Color array is all transparent black, so an empty grid clears the whole texture;
		// otherwise every cell is rewritten with overwritePassiveVoid and forceUpdate set, so void
		// and unchanged cells are repainted too.
		if(passiveBlock.IsEmpty()) texture.SetPixels(parsedImage);
		else
		{
			for (int x = 0; x < width; x++)
			{
				for (int y = 0; y < height; y++)
				{
					Vec2i point = new Vec2i(x, y);
					PassiveElementType element = passiveBlock.GetElement(point);
					UpdatePixelColor(point, element, texture, true, true);
				}
			}
		}
		
		texture.Apply();

		// parsedImage is not written in the loop, so the stress texture is cleared on every call.
		textureStress.SetPixels(parsedImage);
		textureStress.Apply();
	}

	public void SetTexturePixel(Vec2i e, PassiveElementType elementType)
	{
		UpdatePixelColor(e, elementType, texture);
		// Uploads at once; for many pixels, LinePainterSetPixel followed by one Apply avoids an
		// upload per pixel.
		texture.Apply();
	}

	public bool LinePainterSetPixel(Vec2i point, PassiveElementType element)
	{
		return UpdatePixelColor(point, element, texture);
	}

	/// <summary>
	/// The thin/thick tool's setter: it may turn passive void into material.
	/// </summary>
	public bool ThinThickSetPixel(Vec2i point, PassiveElementType element)
	{
		return UpdatePixelColor(point, element, texture, true);
	}

	public bool DrawLine(Vec2i point0, Vec2i point1, int width, PassiveElementType elementType)
	{
		bool hasChanged = linePainter.DrawLine(point0, point1, width, elementType);
		
		// The texture is uploaded only when the painter reports at least one changed pixel.
		if(hasChanged)
		{
			texture.Apply();
		}
		
		return hasChanged;
	}

	/// <summary>
	/// Rejects, in order: forced-material cells, cells off the grid, passive void unless
	/// overwritePassiveVoid, and cells already of this type unless forceUpdate. Only after these
	/// checks does it change the grid, keeping grid and texture in step. It returns true when a
	/// pixel changed, which tells the caller an Apply is needed.
	/// </summary>
	private bool UpdatePixelColor(Vec2i e, PassiveElementType elementType, Texture2D textureToUpdate, bool overwritePassiveVoid = false, bool forceUpdate = false)
	{
		Debug.Log("forcedMaterial size is "+gameController.forcedMaterials.Count+" "+(gameController.forcedMaterials.Contains(e)));
		if(gameController.forcedMaterials.Contains(e)) return false;
		
		if(e.x < 0 || e.y < 0) return false;

		if(e.x >= width || e.y >= height) return false;

		if(!overwritePassiveVoid && passiveBlock.GetElement(e) == PassiveElementType.PassiveVoid) return false;

		if(passiveBlock.GetElement(e) == elementType && !forceUpdate) return false;

		passiveBlock.SetElement(e, elementType);

		// PassiveMaterial paints opaque white, and every other type paints transparent black.
		Color c = new Color(0, 0, 0, 0);

		switch(elementType)
		{
			case PassiveElementType.PassiveMaterial:
				c = new Color(1, 1, 1, 1);
				break;
		}

		// Writes one pixel without uploading; the caller applies.
		textureToUpdate.SetPixels(e.x, e.y, 1, 1, new []{ c });
		return true;
	}

	public void Apply()
	{
		texture.Apply();
	}
}
