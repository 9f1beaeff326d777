/*
 * Times a named section and logs the elapsed milliseconds to the Unity console.
 */
using UnityEngine;
using System.Diagnostics;

public class AVStopWatchProfiler {
	public AVStopWatchProfiler(string name) {
		m_Name = name;
		// Timing starts in the constructor, so create the profiler right before the measured code.
		m_StopWatch.Start();
	}
	public void	Stop() {
		m_StopWatch.Stop();
		UnityEngine.Debug.Log("Profiler Stopping ["+m_Name+"]: "+((float)m_StopWatch.Elapsed.TotalMilliseconds)+" ms");	
	}
	string				 m_Name;
	System.Diagnostics.Stopwatch m_StopWatch = new System.Diagnostics.Stopwatch();		

}
