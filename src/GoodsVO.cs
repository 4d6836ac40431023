using UnityEngine;

// A boost item of the store; param is its boost time in seconds.
[System.Serializable()]
public class GoodsVO {
	public string id;
	public int price;
	public int count;
	public string param;
}
