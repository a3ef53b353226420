using UnityEngine;
using System.Collections;

public class CallJavaCode : MonoBehaviour 
{
	//Singleton
	public static CallJavaCode Instance;
	public int PontosAGastar = 0;
	#region Unity Methods
	void Start()
	{
		if (Application.platform == RuntimePlatform.Android) 
		{
			// Attach unity classes to java thread. This is used to make callbacks.
			AndroidJNI.AttachCurrentThread();
		}
		
		// Setup the callback handler GameObject.
		TapjoyPlugin.EnableLogging(false);
		// The handler is given by GameObject name, and the callback methods below live on this
		// component.
		TapjoyPlugin.SetCallbackHandler("CallJavaCode");
		
		// Call Tapjoy Connect.
		TapjoyPlugin.RequestTapjoyConnect("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY");
		
		//Query for TapPoints
		TapjoyPlugin.GetTapPoints();
	}
	
	void Awake()
	{
		// The first instance persists across scene loads, and later copies destroy their
		// GameObject.
		if(Instance == null)
		{
			Instance = this;
			DontDestroyOnLoad(this);
		}
		else
		{
			Destroy(gameObject);
		}
	}
	
	public void fazConversao()
	{

		// Stores the balance before spending all of it. TapPointsSpent later credits this stored
		// amount as gems.
		PontosAGastar = TapjoyPlugin.QueryTapPoints();
		TapjoyPlugin.SpendTapPoints(TapjoyPlugin.QueryTapPoints());

	}
	public void GetObsidian()
	{
		TapjoyPlugin.ShowOffers();
		// Queries the points again one second after the offer wall opens.
		StartCoroutine("atualizaPontos");
	}
	IEnumerator atualizaPontos()
	{
		yield return new WaitForSeconds(1);
		//Query for TapPoints
		TapjoyPlugin.GetTapPoints();
	}
	public void ShowOffer()
	{
		TapjoyPlugin.GetDisplayAd();
	}
	#endregion
	

	#region Callback Methods
	//Called after TapPoints have been queried from tapjoy.
	public void TapPointsLoaded(string message)
	{
		// Every successful balance query converts the whole balance to gems.
		fazConversao();
	}
	
	//Called if querying for currency failed.
	public void TapPointsLoadedError(string message)
	{
	}

	//Called after TapPoints are spent.
	public void TapPointsSpent(string message)
	{
		GameObject.Find ("MenuManager").GetComponent<MenuNGUI>().UpdateGems(PontosAGastar);
		// Reset to zero so that a repeated spend callback adds no gems.
		PontosAGastar = 0;
	}
	
	//Called if tapjoy cannot spend points for some reason.
	public void TapPointsSpendError(string message)
	{
		print ("TapPointsSpendError: " + message);
	}

	//Called after TapPoints are awarded
	public void TapPointsAwarded(string message)
	{
		print ("TapPointsAwarded: " + message);
	}
	
	//Called if getting offer wall points failed.
	public void TapPointsAwardError(string message)
	{
		print ("TapPointsAwardError: " + message);
	}

	//Called after currency is earned.
	public void CurrencyEarned(string message)
	{
		print ("CurrencyEarned: " + message);
	}
	
	//Called when Featured App callback is received and everything is ok
	public void FeaturedAppLoaded(string message)
	{
		print ("FeaturedAppLoaded: " + message);
		
		//Show the featured app
		TapjoyPlugin.ShowFullScreenAd();
	}
	
	//Called if Featured App has an error
	public void FeaturedAppError(string message)
	{
		print ("FeaturedAppError: " + message);
	}
	
	// Display Ad code
	public void DisplayAdLoaded(string message)
	{
		print ("DisplayAdLoaded: " + message);
		// Shows the display ad as soon as it has loaded.
		TapjoyPlugin.ShowDisplayAd();
	}
	
	// Called if Display Ad has an error
	public void DisplayAdError(string message)
	{
		print ("DisplayAdError: " + message);
	}
	
	//Video
	public void VideoReady(string message)
	{
		print ("VideoReady: " + message);
	}
	
	//Called if Video has an error
	public void VideoError(string message)
	{
		print ("VideoError: " + message);
	}
	
	//Called when player is done watching the video
	public void VideoComplete(string message)
	{
		print ("VideoComplete: " + message);
	}
	
	//Called after virtual goods has downloaded
	public void VirtualGoodsDownloadListener(string message) 
	{
		print ("VirtualGoodsDownloadListener: " + message);
	}
	#endregion
}
