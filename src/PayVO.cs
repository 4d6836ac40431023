/*
 * Describes a purchasable coin pack by id, price and coin amount, stored as strings.
 */
using UnityEngine;

[System.Serializable()]
public class PayVO {
	public string id;
	public string price;
	public string coin;
	public static string ID_REVIVE = "revive";
}
