/*
 * Awake loads a Resources texture onto the renderer and creates a 100x100 RGBA canvas. Every two
 * seconds Update alternates between two rects, logs a 20x20 grid of indices and applies the
 * canvas. Update2 scrolls the material horizontally over time.
 */
using UnityEngine;

public class TextureTest : MonoBehaviour
{
	private Texture2D texture2d;
	private Texture2D canvas;
	private float lastUpdateTime;
	private bool isRect1 = true;

	public Rect rect1 = new Rect(0,0,100,100);
	public Rect rect2 = new Rect(100,100,100,100);
	public float scrollSpeed = 0.5f;

	void Awake()
	{
		texture2d = (Texture2D)Resources.Load("Test/51",typeof(Texture2D));
		canvas = new Texture2D(100,100,TextureFormat.RGBA32,false);
		
		renderer.material.mainTexture = texture2d;
		Debug.Log("texture2d info:"+ texture2d.format);
	}


	//movie texture
	public void Update2()
	{
	    float offset = Time.time * scrollSpeed;
	    renderer.material.SetTextureOffset ("_MainTex", new Vector2(offset, 0));
	}

	void Update () {

	// Runs at most once every two seconds.
	if(Time.time-lastUpdateTime<2) return;

	Rect rect = (isRect1)?rect1:rect2;
	isRect1 = !isRect1;

		for(int i=1;i<=20;i++)
		{
			for(int j=1;j<=20;j++)
			{
		Debug.Log("i:"+i+",j:"+j);
			}
		}
		 canvas.Apply();
		 
		 lastUpdateTime = Time.time;
	}
}
