/*
 * Estimates the drawn width of a non-negative integer by adding per-digit glyph widths and scaling
 * them to a font size.
 */
using UnityEngine;

public class CalcNumWidth : MonoBehaviour {
	
	public int charNormalSize;
	public int[] charWidth;
	
	public int GetNumWidth(int num, int size) {
		
		if(num == 0) {
			return (int)FixAfterSizeScale(charWidth[0], size);
		}
		
		int width = 0;
		// Digits are taken from the right. For example, 105 sums charWidth[5] + charWidth[0] +
		// charWidth[1]. A width of 30 at size 20 with charNormalSize 40 scales to 15.
		for(int temp=num;temp != 0;temp /= 10) {
			width += charWidth[temp % 10];
		}
		
		return (int)FixAfterSizeScale(width, size);
	}
	
	private float FixAfterSizeScale(int width, int size) {
		float a = charNormalSize;
		float b = size;
		return width*b/a;
	}
}
