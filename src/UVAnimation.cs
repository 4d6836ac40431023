using UnityEngine;

[System.Serializable]
public class UVAnimation : MonoBehaviour
{
    /*Tile textures along the Y Asis*/
    public int colCount=2;
    /*Tile textures along the X Asis*/
    public int rowCount=2;
    /*Starting cell from which to start the animation along Y Asis*/
    public int initRowNumber=2;
    /*Starting cell from which to start the animation along X Asis*/
    public int initColNumber=2;
    /*Total number of cells (from the init value defined)*/
    public int totalCells=4;
    /*Frame per second*/
    public int fps=15;

    Vector2 mOffset = new Vector2();

    #region VirtualFunc
    
    public virtual void Update() {  SetSpriteAnimation(colCount, rowCount, initRowNumber, initColNumber, totalCells, fps);  }

    public virtual void SetSpriteAnimation(int colCount, int rowCount, int initRowNumber, int initColNumber, int totalCells, int fps)
    {
        // Calculate index
        int index = (int)(Time.time * fps);
        // Wraps the frame counter into 0..totalCells-1; totalCells zero throws.
        index = index % totalCells;
        
        // Size of every cell
        float sizeX = 1.0f / colCount;
        float sizeY = 1.0f / rowCount;
        Vector2 size = new Vector2(sizeX, sizeY);
        
        // Split into horizontal and vertical index
        int uIndex = index % colCount;
        // Row within the run, e.g. colCount 2 and index 3 give uIndex 1, vIndex 1.
        int vIndex = index / colCount;

        // Build offset
        // v coordinate is the bottom of the image in opengl so we need to invert.
        float offsetX = (uIndex + initColNumber) * size.x;
        // With rowCount 2, vIndex 0 and initRowNumber 0, offsetY is 1 - 0.5 - 0 = 0.5, the top
        // row.
        float offsetY = 1.0f - size.y - (vIndex + initRowNumber) * size.y;
        mOffset = new Vector2(offsetX, offsetY);
        
        // Runs every frame; renderer.material gives this renderer its own material instance.
        renderer.material.SetTextureOffset("_MainTex", mOffset);
        renderer.material.SetTextureScale("_MainTex", size);
    }   

    #endregion
}
