using UnityEngine;

/// <summary>
/// Scrolls the main texture one cell per frame at fps and loops after totalCells; colCount,
/// rowCount and totalCells must be nonzero.
/// </summary>
public class PNGAnimationScript : MonoBehaviour 
{
	public int colCount =  2;
	public int rowCount =  2;
	public int initRowNumber =  2;
	public int initColNumber =  2;
	public int totalCells =  4;
	public int fps =  15;
	private Vector2 mOffset;

	public void Update() 
	{
	  SetSpriteAnimation(colCount,rowCount,initRowNumber,initColNumber,totalCells,fps);
	}

	//  SPRITE ANIMATION  // 
	public virtual void SetSpriteAnimation(int colCount, int rowCount, int initRowNumber, int initColNumber, int totalCells, int fps) 
	{
	    // calculate index
	    int index = (int)(Time.time * fps);
	    // repeat when exhausting all cells
	    index = index % totalCells;

	    // Size of every cell
	    var size = new Vector2(1.0f / colCount, 1.0f / rowCount);

	    // split into horizontal and vertical index0
	    var uIndex = index % colCount;
	    // With colCount 2, index 3 gives column 1, row 1; rows count down from the top, so v is
	    // flipped.
	    var vIndex = index / colCount;
	  
	    // build offset
	    mOffset = new Vector2( (uIndex + initColNumber) * size.x,1 - size.y -  (vIndex + initRowNumber) * size.y);

	    //ANIMATION
	    renderer.material.SetTextureOffset("_MainTex", mOffset);
	    renderer.material.SetTextureScale("_MainTex", size);
	}
}
