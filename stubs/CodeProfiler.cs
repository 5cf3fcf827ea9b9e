// Stand-in for the profiling helper that MeshCombination uses: real elapsed time per id, written to the log.
using System.Collections.Generic;
using System.Diagnostics;

public static class CodeProfiler
{
	static readonly Dictionary<string, Stopwatch> sWatches = new Dictionary<string, Stopwatch>();

	public static void Begin(string id)
	{
		sWatches[id] = Stopwatch.StartNew();
	}

	public static void End(string id)
	{
		UnityEngine.Debug.Log("CodeProfiler " + id + ": " + sWatches[id].Elapsed.TotalMilliseconds + " ms");
	}
}
