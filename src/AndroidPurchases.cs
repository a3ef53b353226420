/*
 * Wraps an Android in-app billing Java interface for five gem packs. StartInAppBilling starts the
 * Java service once, guarded by the static started flag. PurchaseItem and RestoreTransactions both
 * call it first, so either can be used cold. Purchase results come back through UpdatePurchase,
 * which credits the matching gem amount to the MenuNGUI on the "MenuManager" object.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System;

public class AndroidPurchases : ISerializable
{
	/// <summary>
	/// The instance is created lazily by Instance.
	/// </summary>
	private static AndroidPurchases instance = null; // Singleton Instance

	/// <summary>
	/// The receiver is only assigned by the constructor, so LogInfo needs Instance to have been
	/// read first.
	/// </summary>
	private static UnityGameObjectReceiver unitygameobjectreceiver = null;
	
	// Your Public Key from Android Market
	private static string publickey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";

	
	// You will need to insert your purchasable items product id's here.
	private static string[] purchasableitems = {	"1000_gems",
		"2000_gems",
		"5000_gems2",
		"10000_gems3",
		"20000_gems"
	};


	public static string[] PurchasableItems{ get { return purchasableitems; } }
	
	/// <summary>
	/// The flag prevents a second StartInAppBilling call into Java.
	/// </summary>
	private static bool started = false;//android - this makes sure we only start once - creating strange errors later otherwise
	
	public static AndroidPurchases Instance
	{
		get
		{
			if(instance == null)
				instance = new AndroidPurchases();
			return instance;
		}
	}

	

	private static Dictionary<string,int> at;

	public AndroidPurchases()
	{

		// A "UnityGameObjectReceiver" object must exist in the scene, and constructing resets the
		// started flag.
		unitygameobjectreceiver = GameObject.Find("UnityGameObjectReceiver").GetComponent<UnityGameObjectReceiver>();
		started = false;
	}

	public static void UpdatePurchase(PurchaseInfo purchaseInfo)
	{
		if(purchaseInfo == null)
			return;
		
		Debug.Log ("OrderID:"+purchaseInfo.orderId + " productId:" + purchaseInfo.productId + " purchaseState:" + purchaseInfo.purchaseState);
		
		// Only the "PURCHASED" state credits gems. An unlisted productId matches no case and
		// grants nothing. For example, "5000_gems2" adds 5000.
		if(purchaseInfo.purchaseState == "PURCHASED")
		{
			MenuNGUI mn = GameObject.Find ("MenuManager").GetComponent<MenuNGUI>();
			switch(purchaseInfo.productId)
			{
				case "1000_gems":
					mn.UpdateGems(1000);
				break;
				case "2000_gems":
					mn.UpdateGems(2000);
				break;
				case "5000_gems2":
					mn.UpdateGems(5000);
				break;
				case "10000_gems3":
					mn.UpdateGems(10000);
				break;
				case "20000_gems":
					mn.UpdateGems(20000);
				break;
			}
		}
	}

	#region serialization

	// Restores purchases
	public static void Load()
	{
		Debug.Log("Loading Purchases.");
		// Restoring happens only while no instance has been created yet.
		if (instance == null)
		{
			RestoreTransactions();
			
		}
	}

	public void GetObjectData(SerializationInfo info, StreamingContext ctxt)
	{
	}

	#endregion


	/// <summary>
	/// Starts the billing service.
	/// </summary>
	public static void StartInAppBilling()
	{
		if(!started)
		{
			started = true;
			
			Debug.Log ("StartInAppBilling");
			AndroidJavaClass jc = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
			jc.CallStatic("StartInAppBilling",publickey);
		}
	}
	
	// Stops the billing processor
	public static void StopInAppBilling()
	{
		if(started)
		{
			// The flag is cleared before the Java call, and any exception is only logged, so a
			// later start still reaches Java.
			started = false;

			Debug.Log ("StopInAppBilling");
			try
			{
				AndroidJavaClass jc = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
				jc.CallStatic("StopInAppBilling");
			}
			catch(System.Exception e){Debug.Log (e.Message);}
				
		}
	}
	
	// Purchase Item
	public static void PurchaseItem( string productID)
	{
		// start the java code first
		StartInAppBilling();
		
		Debug.Log ("ANDROID - PurchaseItem");
		AndroidJavaClass jc = new AndroidJavaClass("com.platoevolved.inappbilling.UnityAndroidInterface");
		jc.CallStatic("PurchaseItem",productID);
	}


	// Restore transactions
	public static void RestoreTransactions()
	{
		
		// start the java code first
		StartInAppBilling();
	}
	
	public static string LogInfo()
	{
		return unitygameobjectreceiver.logInfo;
	}


}
