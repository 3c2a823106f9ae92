/*
 * Exposes a static Time property that always returns zero.
 */
using UnityEngine;


public class BootTime
{
	public static long Time
	{
		get
		{
			return 0;
		}
	}
}
