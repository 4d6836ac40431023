/*
 * Holds a bit length and a value as a pair of public integers.
 */
using UnityEngine;

public class BitString  {
	public int len = 0;
    public int val = 0;
}
