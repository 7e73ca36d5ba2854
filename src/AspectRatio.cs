/*
 * Reduces a width and height to a small whole-number aspect ratio by finding the smallest
 * multiplier m for which the ratio times m is whole to two decimals. The overloads differ only in
 * taking ints or a Vector2 and in optionally logging the result.
 */
using UnityEngine;
public static class AspectRatio {
	
	public static Vector2 GetAspectRatio (int x, int y) {
		float ratio = (float)x/(float)y;
		int m = 0;
		while(true) {
			m++;
			// Comparing at two decimals lets float error in ratio*m still match. For example,
			// 1920x1080 gives a ratio of about 1.7778, which first matches at m=9 and returns (16,
			// 9).
			if(System.Math.Round(ratio*m,2) == Mathf.RoundToInt(ratio*m)) { 
				break;
			}
		}
		return new Vector2((float)System.Math.Round(ratio*m,2), m);
	}
	public static Vector2 GetAspectRatio (Vector2 xy) {
		float ratio = xy.x/xy.y;
		int m = 0;
		while(true) {
			m++;
			if(System.Math.Round(ratio*m,2) == Mathf.RoundToInt(ratio*m)) {
				break;
			}
		}
		return new Vector2((float)System.Math.Round(ratio*m,2), m);
	}
	
	public static Vector2 GetAspectRatio (int x, int y, bool debug) {
		float ratio = (float)x/(float)y;
		int m = 0;
		while(true) {
			m++;
			if(System.Math.Round(ratio*m,2) == Mathf.RoundToInt(ratio*m)) { 
				break;
			}
		}
		if(debug) {
			Debug.Log("Aspect ratio is " + ratio*m + ":" + m + " (Resolution: " + x + "x" + y + ")");
		}
		return new Vector2((float)System.Math.Round(ratio*m,2), m);
	}
	public static Vector2 GetAspectRatio (Vector2 xy, bool debug) {
		float ratio = xy.x/xy.y;
		int m = 0;
		while(true) {
			m++;
			if(System.Math.Round(ratio*m,2) == Mathf.RoundToInt(ratio*m)) {
				break;
			}
		}
		if(debug) {
			Debug.Log("Aspect ratio is " + ratio*m + ":" + m + " (Resolution: " + xy.x + "x" + xy.y + ")");
		}
		return new Vector2((float)System.Math.Round(ratio*m,2), m);
	}
	
}
