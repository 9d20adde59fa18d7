// The Unity player's part on a phone: Android, 960x640, the scenes registered under the names that
// the scripts load, and the game's statics set back to their first values whenever the world is
// emptied, as a fresh start of the app does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Game
{
	static Dictionary<FieldInfo, object> firstStatics;

	/// Empties the world and sets the game's statics back; prefsPath keeps the saved progress there.
	public static void Boot(string prefsPath)
	{
		Host.SetPlatform(RuntimePlatform.Android);
		Host.SetScreen(960, 640);
		Host.PrefsPath = prefsPath;
		Host.RegisterScene("FirstScene", Scene(MenuScenes.FirstScene));
		Host.RegisterScene("HelpScene", Scene(MenuScenes.HelpScene));
		Host.RegisterScene("GunSelection", Scene(ShopScenes.GunSelection));
		Host.RegisterScene("AreaScene", Scene(ShopScenes.AreaScene));
		for (int n = 1; n <= 20; n++)
		{
			int level = n;
			Host.RegisterScene("level_" + level, Scene(() => LevelScene.Build(level)));
		}
		Host.Reset();
		ResetStatics();
	}

	/// Loads the first scene, as the app does at launch, and shows its first frame.
	public static void Launch() { Host.LoadScene("FirstScene"); Host.Frame(); }

	static Action Scene(Action build) => () => { build(); Build.FillArt(); };

	static void ResetStatics()
	{
		Assembly game = typeof(Monitor).Assembly;
		IEnumerable<FieldInfo> fields = game.GetTypes().Where(t => !t.IsGenericTypeDefinition)
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			.Where(f => !f.IsLiteral && !f.IsInitOnly);
		if (firstStatics == null)
			firstStatics = fields.ToDictionary(f => f, f => f.GetValue(null) is Array a ? a.Clone() : f.GetValue(null));
		foreach (var kv in firstStatics) kv.Key.SetValue(null, kv.Value is Array a ? a.Clone() : kv.Value);
	}
}
