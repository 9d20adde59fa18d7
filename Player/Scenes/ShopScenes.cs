// The gun shop (GunSelection) and the level map (AreaScene), built as the host's part.
using UnityEngine;
using UnityEngine.UI;

public static class ShopScenes
{
	public static void GunSelection()
	{
		Common.Build();
		Common.Bridges();
	}

	public static void AreaScene()
	{
		Common.Build();
		Common.Bridges();
	}
}
