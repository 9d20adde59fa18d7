/*
 * Runs the action picked by buttonNumber when the button is clicked. Actions include loading
 * scenes, gun shop calls on GunSelection, reloading through GamePlay and dismissing alerts.
 * OnUpdate disables the button while Monitor.alertStatus is nonzero, except for numbers 11, 12,
 * 13, 18 and 20, which stay usable during alerts.
 */
using UnityEngine;

public class NewButtonResponder : ButtonListener
{
	public int buttonNumber;

	public override void OnAwake()
	{
	}

	public override void OnStart()
	{
	}

	public override void OnButtonClicked()
	{
		if (buttonNumber == 0)
			Application.LoadLevel("AreaScene");
		else if (buttonNumber >= 1 && buttonNumber <= 5)
			GunSelection.@delegate.ShowGunInfo(buttonNumber, rawImageComponent);
		else if (buttonNumber == 8)
		{
			// A reload starts only while the reload button's image is enabled.
			if (Monitor.delegateObject.rawImg_ReloadButton.enabled == true)
				StartCoroutine(GamePlay.@delegate.ReloadGunWithBullets(1));
		}
		else if (buttonNumber == 9)//Buy Bullets
			GunSelection.@delegate.BuyBullets();
		else if (buttonNumber == 10)
			GunSelection.@delegate.BuyGun(1);
		else if (buttonNumber == 11 || buttonNumber == 13)
			GunSelection.@delegate.DisableAlerts(0);
		else if (buttonNumber == 12)
			GunSelection.@delegate.BuyGun(2);
		else if (buttonNumber == 14)
		{
			Monitor.gameStatus = 0;
			Monitor.score = 0;
			Application.LoadLevel("GunSelection");
			// The level is advanced after the scene load is requested. For example, finishing
			// level 3 stores 4.
			PlayerPrefs.SetInt("selectedLevel", PlayerPrefs.GetInt("selectedLevel") + 1);
		}
		else if (buttonNumber == 15)
		{
			Application.LoadLevel("FirstScene");
		}
		else if (buttonNumber == 18)
		{
			GunSelection.@delegate.BuyGun(3);
		}
		else if (buttonNumber == 20)
		{
			GunSelection.@delegate.DisableAlerts(1);
		}
		// Any number except 100 plays the click sound, including numbers that matched no branch.
		if (buttonNumber != 100)
			MusicPlayingScript.@delegate.playButtonSound();
	}

	public override void OnUpdate()
	{
		if (Monitor.alertStatus != 0 && buttonNumber != 11 && buttonNumber != 12 && buttonNumber != 13 && buttonNumber != 18 && buttonNumber != 20)
			isEnabled = false;
		else
			isEnabled = true;
	}

	public override void OnButtonUp() {}
	public override void OnButtonDown() {}
	public override void OnButtonHold() {}
	public override void OnButtonExit() {}
}
