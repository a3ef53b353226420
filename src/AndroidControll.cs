/*
 * Keeps one persistent object that disables screen sleep and seeds EncryptedPlayerPrefs with its
 * five inspector keys. It also maps the Android Menu and Back keys to pausing the game or opening
 * the exit popup. EnableAds and DisableAds reach the current Android activity through JNI and call
 * a no-argument method on it.
 */
using UnityEngine;

public class AndroidControll : MonoBehaviour {
	public string[] keys;
	public string version = "1.30";

	public static AndroidControll s_Instance = null;
	
	void Awake ()
	{
		// A second copy created by reloading a scene destroys itself before touching any shared
		// state.
		if (s_Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		s_Instance = this;
		DontDestroyOnLoad(this);
		Screen.sleepTimeout = SleepTimeout.NeverSleep;//never sleep
		// The keys are copied only while the static array is unset, and keys must hold at least
		// five entries.
		if(EncryptedPlayerPrefs.keys == null)
		{
			EncryptedPlayerPrefs.keys = new string[5];
			EncryptedPlayerPrefs.keys[0] = keys[0];
			EncryptedPlayerPrefs.keys[1] = keys[1];
			EncryptedPlayerPrefs.keys[2] = keys[2];
			EncryptedPlayerPrefs.keys[3] = keys[3];
			EncryptedPlayerPrefs.keys[4] = keys[4];
		}
		EnableAds();
	}

	// Update is called once per frame
	void Update () {
		// Both keys do the same thing. If a GameController object exists, a game is running and
		// gets paused; otherwise the menu's exit popup is shown.
		if(Input.GetKeyDown(KeyCode.Menu)){
			if(GameObject.Find("GameController")){
				GameObject.Find("GameController").GetComponent<GameController>().PauseGame();
			}
			else{
				GameObject.Find("MenuManager").GetComponent<MenuNGUI>().ExitPopup();
			}
		}else if(Input.GetKeyDown(KeyCode.Escape)){
			if(GameObject.Find("GameController")){
				GameObject.Find("GameController").GetComponent<GameController>().PauseGame();
			}
			else{
				GameObject.Find("MenuManager").GetComponent<MenuNGUI>().ExitPopup();
			}
		}
	}
	/// <summary>
	/// The activity is fetched from UnityPlayer.currentActivity. The method is only invoked when
	/// the activity is an instance of the looked-up class. The one-element param array is passed to
	/// a method with signature "()V", which takes no arguments.
	/// </summary>
	public void EnableAds(){
		AndroidJNI.AttachCurrentThread();
		System.IntPtr unityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		System.IntPtr activityFieldID = AndroidJNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
		System.IntPtr activity = AndroidJNI.GetStaticObjectField(unityPlayer, activityFieldID);
		System.IntPtr classID = AndroidJNI.FindClass("com/garvevik/caverun3d/AdMobTestActivity");
		jvalue[] param = new jvalue[1];
		System.IntPtr methodID = AndroidJNI.GetMethodID(classID, "EnableAds","()V");
		
		if(AndroidJNI.IsInstanceOf(activity, classID))
			AndroidJNI.CallVoidMethod(activity, methodID, param);
	}
	
	public void DisableAds(){
		AndroidJNI.AttachCurrentThread();
		System.IntPtr unityPlayer = AndroidJNI.FindClass("com/unity3d/player/UnityPlayer");
		System.IntPtr activityFieldID = AndroidJNI.GetStaticFieldID(unityPlayer, "currentActivity", "Landroid/app/Activity;");
		System.IntPtr activity = AndroidJNI.GetStaticObjectField(unityPlayer, activityFieldID);
		System.IntPtr classID = AndroidJNI.FindClass("com/garvevik/caverun3d/AdMobTestActivity");
		jvalue[] param = new jvalue[1];
		System.IntPtr methodID = AndroidJNI.GetMethodID(classID, "DisableAds","()V");
		
		if(AndroidJNI.IsInstanceOf(activity, classID))
			AndroidJNI.CallVoidMethod(activity, methodID, param);
	}
}
