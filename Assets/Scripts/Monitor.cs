/*
 * Runs a single persistent UI controller that shows and hides gameplay, pause, win, lose, loading
 * and alert panels from two static status codes, and animates a pair of door frames that cover and
 * uncover the screen. Other code drives it by writing alertStatus and gameStatus, or by calling
 * methods through the static delegateObject; Update then applies the matching panel visibility
 * each frame. Awake keeps only the first instance alive across scene loads and fills shared static
 * data. Start resets both codes, hides the panels and opens the doors.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;

public class Monitor : MonoBehaviour {
	
	public Transform gameplayInterface;
	public Transform pauseMenu;
	public Transform gameWinMenu;
	public Transform gameLooseMenu;
	public Transform loadingBg;
	public Transform blackBg;
	public Transform wrongWay;
	public Transform responseAlert;
	public Transform responseAlert222;
	public Transform responseAlert333;
	public Transform responseAlert444;
	public Transform responseAlert555;
	public Transform responseAlert666;
	
	
	
	
	public Transform leftFrame;
	public Transform rightFrame;
	public bool isFrameHorizontal = true;
	
	/// <summary>
	/// Static, so it survives scene loads and lets Awake tell the first instance from later copies.
	/// </summary>
	public static bool isCreated = false;
	
	/// <summary>
	/// Even values 2 to 12 each select one alert panel; Update moves them to the next odd value
	/// once the panel is set up. 0 hides everything and 1 shows only the loading panel.
	/// </summary>
	public static int alertStatus = 0;
	
	private Vector3 alertNewScale;
	public Text resumeText; 
	private Vector3 newTargetPosition;

	private Vector3 pauseMenuPosition;
	
	/// <summary>
	/// 0 hides all menus, 1 to 3 show the gameplay interface, 10 shows the pause menu, and the
	/// GameStatus win and lose values show their menus; any other value leaves the panels as they
	/// were.
	/// </summary>
	public static int gameStatus = 0;
	
	
	public static string responseHeading = "";
    public static string responseDescription = "";
	public static string enemiesLabel = "";
	public static string finalLabel = "";
	public static int prevTimeTaken = 0;
    public static int timeTaken = 0;
    public static int lapCount = 0;
    public static int requiredKeys = 0;
    public static int availableKeys;
	public static int score = 0;
	
	public static bool backCam = false;
	
	public static Monitor delegateObject;
	
	public static int[] inAppGemsGiven;
	public static float[] inAppGemsPrice;
	
	public Image image_loadingEffect;

    public Text text_bulletInfo;

    public RawImage rawImg_ReloadButton;





	void Awake()
	{
		// A copy created by a later scene load destroys itself, so only the first instance and its
		// statics stay in use.
		if(isCreated)
		{
			Destroy(this.gameObject);
			return;
		}
		DontDestroyOnLoad(this.gameObject);
		isCreated = true;
		
		Application.targetFrameRate = 60;
		
		// Both arrays hold 10 entries, but only indices 1 to 5 are filled; index 0 and 6 to 9 stay
		// 0.
		inAppGemsGiven = new int[10];
		inAppGemsGiven[1] = 6;
		inAppGemsGiven[2] = 8;
		inAppGemsGiven[3] = 12;
		inAppGemsGiven[4] = 18;
		inAppGemsGiven[5] = 25;
		
		inAppGemsPrice = new float[10];
		inAppGemsPrice[1] = 0.99f;
		inAppGemsPrice[2] = 1.99f;
		inAppGemsPrice[3] = 2.99f;
		inAppGemsPrice[4] = 3.99f;
		inAppGemsPrice[5] = 9.99f;
		// Reads 0 when the key has never been saved.
		availableKeys = PlayerPrefs.GetInt("remainingLives");
        delegateObject = this;
	}
	
	// Use this for initialization
    void Start()
    {
		alertStatus = 0; gameStatus = 0;
		gameplayInterface.active = false;
		pauseMenu.active = false;
		gameWinMenu.active = false;
		gameLooseMenu.active = false;
		wrongWay.active = false;
		
		// The main alert's starting scale is captured once and reapplied to alerts when they are
		// shown.
		alertNewScale = responseAlert.localScale;
		// Defaults to 1 lap when nothing has been saved.
		lapCount = PlayerPrefs.GetInt("lapCount", 1);
		resumeText.enabled = false;
		newTargetPosition = responseAlert.position;
		openDoor();

		// Read after openDoor starts, but the door tweens move only the frames, not the pause
		// menu.
		pauseMenuPosition = pauseMenu.position;
    }
	
	
	// Update is called once per frame
    void Update()
    {

		//Here i am turning on and off my UI elements
		//UI elements are Divided into 2 parts 
		//Alert UI:When this UI appear player can not play
		if(alertStatus == 0)
		{
			blackBg.active = false;
			responseAlert.active = false;
			responseAlert222.active = false;
			responseAlert333.active = false;
			loadingBg.active = false;
			responseAlert444.active = false;
			responseAlert555.active = false;
			responseAlert666.active = false;

		}
		if(alertStatus == 1)
		{
			blackBg.active = false;
			responseAlert.active = false;
			responseAlert222.active = false;
			responseAlert333.active = false;
			responseAlert444.active = false;
			responseAlert555.active = false;
			responseAlert666.active = false;
			loadingBg.active = true;

		}
		// Each even code sets up its panel once and then moves to the next odd code, so later
		// frames change nothing and the panel stays visible until the code is set again.
		if(alertStatus == 2)
		{
			loadingBg.active = false;
			blackBg.active = true;
			responseAlert.active = true;
			responseAlert222.active = false;
			responseAlert333.active = false;
			responseAlert444.active = false;
			responseAlert555.active = false;
			
			responseAlert.localScale = alertNewScale;
			responseAlert666.active = false;
			alertStatus = 3;
		}
		
		// Same pattern as code 2 for the second alert, which then waits at 5.
		if(alertStatus == 4)
		{
			loadingBg.active = false;
			blackBg.active = true;
			responseAlert.active = false;
			responseAlert333.active = false;
			responseAlert222.active = true;
			responseAlert444.active = false;
			responseAlert555.active = false;
			responseAlert222.localScale = alertNewScale;
			responseAlert666.active = false;
			alertStatus = 5;
		}
		
		if(alertStatus == 6)
		{
			loadingBg.active = false;
			blackBg.active = true;
			responseAlert.active = false;
			responseAlert222.active = false;
			responseAlert333.active = true;
			responseAlert444.active = false;
			responseAlert555.active = false;
			responseAlert666.active = false;
			
			responseAlert333.localScale = alertNewScale;
			alertStatus = 7;
		}
		
		if(alertStatus == 8)
		{
			loadingBg.active = false;
			blackBg.active = true;
			responseAlert.active = false;
			responseAlert222.active = false;
			responseAlert333.active = false;
			responseAlert555.active = false;
			responseAlert666.active = false;
			
			responseAlert444.active = true;
			responseAlert444.localScale = alertNewScale;
			alertStatus = 9;
		}
		
		// Codes 10 and 12 do not reset the panel's scale, unlike 2, 4, 6 and 8.
		if(alertStatus == 10)
		{
			loadingBg.active = false;
			blackBg.active = true;
			responseAlert.active = false;
			responseAlert222.active = false;
			responseAlert333.active = false;
			responseAlert444.active = false;
			responseAlert555.active = true;
			responseAlert666.active = false;
			alertStatus = 11;
		}

		if(alertStatus == 12)
		{
			loadingBg.active = false;
			blackBg.active = true;
			responseAlert.active = false;
			responseAlert222.active = false;
			responseAlert333.active = false;
			responseAlert444.active = false;
			responseAlert555.active = false;
			responseAlert666.active = true;
			alertStatus = 13;
			print("BUY");
		}
		//THIS IS THE EMD OF ALERT UI
		
		if(gameStatus == 0)
		{
			gameplayInterface.active = false;
			pauseMenu.active = false;
			gameWinMenu.active = false;
			gameLooseMenu.active = false;
		}
		
		
		// Covers the three in-play codes with one range check.
		if(gameStatus >= 1 && gameStatus <= 3)
		{
			gameplayInterface.active = true;
			pauseMenu.active = false;
			gameWinMenu.active = false;
			gameLooseMenu.active = false;
		}
		
		
		if(gameStatus == 10)
		{
			gameplayInterface.active = false;
			pauseMenu.active = true;
			gameWinMenu.active = false;
			gameLooseMenu.active = false;
			
        }
		
		
		
		if(gameStatus == (int)GameStatus.playerWins)
		{
			gameplayInterface.active = false;
			pauseMenu.active = false;
			gameWinMenu.active = true;
			gameLooseMenu.active = false;
		}
		
		
		
		if(gameStatus == (int)GameStatus.playerLost)
		{
			gameplayInterface.active = false;
			pauseMenu.active = false;
			gameWinMenu.active = false;
			gameLooseMenu.active = true;
		}
    }

	//This methods is required for Activating loading UI
	public void activateLoading()
	{
		// Applies the loading layout at once instead of on the next Update, and does nothing
		// unless alertStatus is already 1.
		if(alertStatus == 1)
		{
			blackBg.active = false;
			responseAlert.active = false;
			responseAlert222.active = false;
			responseAlert333.active = false;
			responseAlert444.active = false;
			responseAlert555.active = false;
			responseAlert666.active = false;
			
			loadingBg.active = true;
			
		}
	}
	

	//This mathods is for Doors effect that will played when we shift screen
	//Using this method screens apears
	public void afterClose()
	{
	}
	
	public void closeDoor()
	{
		// Stopping any running tween first keeps an open and a close animation from fighting over
		// the same frame.
		iTween.Stop(leftFrame.gameObject);
		// Both frames meet at the screen centre; on a 1920 by 1080 screen that is (960, 540, 0),
		// reached in 0.5 seconds.
		iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position", new Vector3(Screen.width/2f, Screen.height/2f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
		
		iTween.Stop(rightFrame.gameObject);
		// Only this tween carries the completion callback, so afterClose runs once per close.
		iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position", new Vector3(Screen.width/2f, Screen.height/2f, 0), "time", 0.5f, "easetype", iTween.EaseType.easeInSine, "oncomplete", "afterClose", "oncompletetarget", this.gameObject));
	}

	public void openDoor()
	{
		// Frames slide apart sideways when horizontal, otherwise vertically, always measured from
		// this object's own position.
		if(isFrameHorizontal)
		{
			iTween.Stop(leftFrame.gameObject);
			// With a screen width of 1920 and this object at x = 960, the left frame ends at x =
			// -960 and the right frame at x = 2880, both fully off screen.
			iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position", new Vector3(transform.position.x - Screen.width, transform.position.y, transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
			
			iTween.Stop(rightFrame.gameObject);
			iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position", new Vector3(transform.position.x + Screen.width, transform.position.y, transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
		}
		else
		{
			iTween.Stop(leftFrame.gameObject);
			// In vertical mode the left frame rises by one screen height and the right frame drops
			// by the same amount.
			iTween.MoveTo(leftFrame.gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y + Screen.height, transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
			
			iTween.Stop(rightFrame.gameObject);
			iTween.MoveTo(rightFrame.gameObject, iTween.Hash("position", new Vector3(transform.position.x, transform.position.y - Screen.height, transform.position.z), "time", 0.5f, "easetype", iTween.EaseType.easeInSine));
		}	
	}

}
