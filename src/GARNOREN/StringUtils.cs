/*
 * Formats a count of seconds as whole minutes and two-digit seconds.
 */
using UnityEngine;
using System;
namespace GARNOREN {
    public class StringUtils {
	public static string SecondsToMinutesString(int seconds) {
		TimeSpan t = TimeSpan.FromSeconds(seconds);
		// 125 gives "2:05". 3725 gives "62:05", because hours fold into the minutes count.
		return string.Format("{0}:{1:00}", (int)t.TotalMinutes, t.Seconds);
	}
    }
}
