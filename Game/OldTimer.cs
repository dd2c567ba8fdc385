/*
 * Measures wall-clock seconds since construction or the last Reset, using DateTime.Now rather than
 * Unity's game time.
 */
using UnityEngine;

public class OldTimer
{
	private System.DateTime startTime;
	
	public OldTimer()
	{
		Reset();
	}

	public void Reset()
	{
		startTime = System.DateTime.Now;
	}
	
	public float ElapsedSeconds()
	{
		System.TimeSpan elapsedTimeSpan = System.DateTime.Now.Subtract(startTime);
		return elapsedTimeSpan.Ticks / (float)System.TimeSpan.TicksPerSecond;
	}
}
