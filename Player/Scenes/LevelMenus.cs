// The level's own parts of the damage, death and win screens, built into level_N: the doors GamePlay
// opens, the blood overlay and health alert it blinks, and the shade it lays over them behind the win
// menu, which carries Button_NextLevel: a tap on it shuts the doors and loads the next level.
using UnityEngine;
using B = Build;

public static class LevelMenus
{
	const float W = Common.W, H = Common.H;

	public static void Build(GamePlay gp, EnemyManager enemies)
	{
		var screen = new Rect(0, 0, W, H);
		gp.gui_Topdoor = B.Gui("TopDoor", 0, 0, 5, new Rect(0, H / 2, W, H / 2));
		gp.gui_buttomdoor = B.Gui("BottomDoor", 0, 0, 5, new Rect(0, 0, W, H / 2));
		gp.gui_bloodEffect = B.Gui("Blood", 0, 0, 3, screen, false);
		gp.bloodEffectTextureArray = new Texture2D[5];
		gp.gui_healthAlert = B.Gui("HealthAlert", 0, 0, 3, screen, false);
		gp.gui_blackBg = B.Gui("NextLevel", 0, 0, 4, screen, false);
		Button_NextLevel next = gp.gui_blackBg.gameObject.AddComponent<Button_NextLevel>();
		next.enmManagerScript = enemies;
		next.gui_topDoor = gp.gui_Topdoor;
		next.gui_buttomDoor = gp.gui_buttomdoor;
	}
}
