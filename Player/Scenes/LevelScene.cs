// The combat levels level_1 … level_20: one builder for every N, as the host's part.
using UnityEngine;
using UnityEngine.UI;

public static class LevelScene
{
	public static void Build(int level)
	{
		Common.Build();
		Common.Bridges();
	}
}
