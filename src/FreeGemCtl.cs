/*
 * Shows a remaining count: the more button or the disabled image, and at most one of four digit
 * objects.
 */
using UnityEngine;

[System.Serializable]
public class FreeGemCtl : MonoBehaviour
{
	public GameObject unableImage;
	public GameObject moreBtn;
	public GameObject overAni;

	//倒计时的数字
	public GameObject c1;
	public GameObject c2;
	public GameObject c3;
	public GameObject c4;

    #region VirtualFunc
    
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}

	public virtual void SetLeftTime( int count )
	{
		moreBtn.SetActiveRecursively(   count > 0);
		unableImage.SetActiveRecursively( count <= 0);

		// Counts outside 1 to 4 show no digit; e.g. count 0 hides all four and shows the disabled
		// image.
		c1.SetActive( count == 1 );
		c2.SetActive( count == 2 );
		c3.SetActive( count == 3 );
		c4.SetActive( count == 4 );

		overAni.SetActive( false );
	}    

    #endregion
}
