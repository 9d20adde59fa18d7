// The gun shop (GunSelection) and the level map (AreaScene), built as the host's part.
using UnityEngine;
using UnityEngine.UI;

public static class ShopScenes
{
	const float W = Common.W, H = Common.H;

	// Placeholder stats per gun, within the shop's maximums (damage 6, clip 45, reload 4, fire rate 14):
	// damage, clip size, reload seconds, fire rate, bullets per clip bought, clip price.
	static readonly float[,] guns = { { 2, 30, 2, 8, 30, 100 }, { 3, 35, 2.5f, 9, 35, 150 }, { 4, 30, 3, 10, 30, 200 }, { 5, 40, 3, 12, 40, 250 }, { 6, 45, 4, 14, 45, 300 } };
	static readonly string[] models = { "MP5", "STONER 63", "FN SCAR L", "AKS-74", "MG4" };

	public static void GunSelection()
	{
		Common.Build();
		Common.Bridges();
		var cam = Build.Obj("Main Camera", new Vector3(0, 0, -10), null, typeof(Camera));
		cam.tag = "MainCamera";
		Transform c = Build.Panel("ShopCanvas", W / 2, H / 2, null);
		GunSelection s = c.gameObject.AddComponent<GunSelection>();

		// The gun list: each gun's image carries its BulletInfo and holds its ammo label, highlighter and lock.
		s.scrolRect = Build.Panel("GunList", 100, H / 2, c).gameObject.AddComponent<ScrollRect>();
		s.gunImageArray = new RawImage[5]; s.highlighterImage = new RawImage[5]; s.imageArray = new Image[5];
		s.label_availableBullets = new Text[5]; s.gunsLockImages = new RawImage[4];
		for (int i = 0; i < 5; i++)
		{
			float y = 480 - 90 * i;
			var b = Build.Button<NewButtonResponder>("Gun" + (i + 1), 100, y, 160, 80, s.scrolRect.transform);
			b.buttonNumber = i + 1;
			s.gunImageArray[i] = b.GetComponent<RawImage>();
			var info = b.gameObject.AddComponent<BulletInfo>();
			(info.damagePerShot, info.clipSize, info.reloadDur, info.fireRate) = (guns[i, 0], (int)guns[i, 1], guns[i, 2], guns[i, 3]);
			(info.buyBullets, info.clipPrize) = ((int)guns[i, 4], (int)guns[i, 5]);
			s.imageArray[i] = Build.Ui<Image>("Plate" + (i + 1), 100, y, 170, 90, b.transform);
			s.highlighterImage[i] = Build.Ui<RawImage>("Highlight" + (i + 1), 100, y, 176, 96, b.transform);
			s.label_availableBullets[i] = Build.Label("Ammo" + (i + 1), 150, y - 25, 60, 24, b.transform);
			if (i > 0) s.gunsLockImages[i - 1] = Build.Ui<RawImage>("Lock" + (i + 1), 60, y, 40, 40, b.transform);
		}

		// The gun models under one parent whose collider takes the drag, turned by ObjectRotater.
		s.gunsParent = Build.Obj("Guns", new Vector3(0, 2.3f, 0), null, typeof(ObjectRotater)).transform;
		s.gunsParent.gameObject.AddComponent<BoxCollider>().size = new Vector3(6, 3, 3);
		foreach (string m in models) Build.Obj(m, s.gunsParent.position, s.gunsParent, typeof(MeshRenderer));

		s.label_selectedGunName = Build.Label("GunName", W / 2, 570, 300, 40, c);
		s.label_availableBalance = Build.Label("Balance", 720, 590, 200, 40, c);
		s.label_availableBalance.gameObject.AddComponent<AkTextUpdater>().number = 6;
		Build.Button<NewButtonResponder>("Back", 70, 590, 120, 70, c).buttonNumber = 0;
		Build.Button<NewButtonResponder>("Menu", 890, 590, 120, 70, c).buttonNumber = 15;

		// The four stat bars.
		s.rectTransform_Damage = Build.Ui<Image>("Damage", 800, 470, 240, 20, c).rectTransform;
		s.rectTransform_clipPack = Build.Ui<Image>("ClipSize", 800, 420, 240, 20, c).rectTransform;
		s.rectTransform_Reload = Build.Ui<Image>("Reload", 800, 370, 240, 20, c).rectTransform;
		s.rectTransform_FireRate = Build.Ui<Image>("FireRate", 800, 320, 240, 20, c).rectTransform;
		s.label_buyInfo = Build.Label("BuyInfo", 800, 260, 300, 40, c);

		// The ammo panel of an unlocked gun, with the bullet offer and its Buy button (9).
		s.image_BulletInFo = Build.Ui<Image>("AmmoPanel", 800, 150, 300, 180, c);
		Transform a = s.image_BulletInFo.transform;
		s.label_gunName = Build.Label("AmmoGun", 720, 200, 140, 60, a);
		s.label_totalBullets = Build.Label("TotalBullets", 870, 200, 140, 60, a);
		s.label_buyBullets = Build.Label("Offer", 720, 110, 140, 60, a);
		s.button_Buy = Build.Button<NewButtonResponder>("Buy", 870, 110, 120, 60, a).GetComponent<RawImage>();
		s.button_Buy.GetComponent<NewButtonResponder>().buttonNumber = 9;
		s.indicator_buyBullets = Build.Ui<RawImage>("BuyIndicator", 870, 160, 40, 30, a);
		s.lowAmmoImage = Build.Ui<Image>("LowAmmo", 720, 160, 120, 30, a);

		// The lock panel of a locked gun, with its price and the Buy button (10) for the gun.
		s.image_lock = Build.Ui<RawImage>("LockPanel", 800, 150, 300, 180, c);
		s.label_unlockPrice = Build.Label("Price", 720, 150, 140, 60, s.image_lock.transform);
		Build.Button<NewButtonResponder>("Buy", 870, 110, 120, 60, s.image_lock.transform).buttonNumber = 10;

		// The alerts over a black screen: 1 cash short, 2 confirm, 3 previous gun needed, 4 no ammo and no cash.
		s.image_Black = Build.Ui<Image>("Black", W / 2, H / 2, W, H, c);
		s.image_alert_1 = ShopAlert("CashShortAlert", "Not enough cash", c, ("OK", 13));
		s.image_alert_2 = ShopAlert("ConfirmAlert", "Buy this gun?", c, ("Yes", 12), ("No", 11));
		s.image_alert_3 = ShopAlert("NeedGunAlert", "", c, ("OK", 13));
		s.discription = s.image_alert_3.GetComponentInChildren<Text>();
		s.image_alert_4 = ShopAlert("NoAmmoAlert", "No ammo and no cash:\n30 bullets for free", c, ("OK", 20));
	}

	static Image ShopAlert(string name, string text, Transform canvas, params (string name, int number)[] buttons)
	{
		Image alert = Build.Ui<Image>(name, W / 2, H / 2, 500, 300, canvas);
		Build.Label(name + "Text", W / 2, H / 2 + 50, 440, 120, alert.transform, text);
		for (int i = 0; i < buttons.Length; i++)
			Build.Button<NewButtonResponder>(buttons[i].name, W / 2 + (i - (buttons.Length - 1) / 2f) * 180, H / 2 - 90, 140, 60, alert.transform).buttonNumber = buttons[i].number;
		return alert;
	}

	public static void AreaScene()
	{
		Common.Build();
		Common.Bridges();
		// The map, twice the screen wide, rests centred at x = W; the twenty level marks run across it.
		Transform map = Build.Panel("Map", W, H / 2, null);
		((RectTransform)map).sizeDelta = new Vector2(2 * W, H);
		LevelsMap m = map.gameObject.AddComponent<LevelsMap>();
		m.levels = new Transform[20];
		for (int i = 0; i < 20; i++)
			m.levels[i] = Build.Ui<RawImage>("Level" + (i + 1), 60 + i * (2 * W - 120) / 19, H / 2 + (i % 2 == 0 ? -100 : 100), 70, 70, map).transform;
		m.target = Build.Ui<RawImage>("Marker", m.levels[0].position.x, m.levels[0].position.y, 80, 80, map).transform;
		Build.Ui<RawImage>("MarkerRing", m.target.position.x, m.target.position.y, 100, 100, m.target);
	}
}
