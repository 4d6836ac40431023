using UnityEngine;

// Numbers with thousand separators for the labels.
public class ThousandFormat {
	// 1234567 gives "1,234,567"; a negative number keeps its sign.
	public static string GetFormatNum(int num){
		return num.ToString("N0", System.Globalization.CultureInfo.InvariantCulture);
	}
}
