/*
 * Static helpers that map a value to its fraction of a range and format seconds as minutes:seconds
 * text.
 */
using UnityEngine;

public class MathLibary{

	public static float ValueBetweenRange(float maxVal, float minVal, float rawVal) {
		if (minVal == 0f) {
			return rawVal/maxVal;
		} else {
			return (rawVal - minVal)/(maxVal-minVal); 
		}
	}

	public static string ConvertTextToFormat(double timePassed) {
		 // Example: 125.9 truncates to 125, giving "2:05".
		 return string.Format("{0}:{1:00}", (int)timePassed / 60, (int)timePassed % 60);
	}

}
