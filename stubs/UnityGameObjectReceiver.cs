// Stand-in for the billing plugin's receiver object and its PurchaseInfo (outside code, replaced): takes the plugin's
// purchase message "orderId|productId|purchaseState", keeps it in logInfo and hands it to AndroidPurchases.
// Nothing here sends a paid purchase: the Java side is absent, so only a test's own call brings one.
using UnityEngine;

public class PurchaseInfo
{
	public string orderId;
	public string productId;
	public string purchaseState;
}

public class UnityGameObjectReceiver : MonoBehaviour
{
	public string logInfo = "";

	public void PurchaseStateChanged(string message)
	{
		logInfo += message + "\n";
		string[] parts = message.Split('|');
		if (parts.Length == 3)
			AndroidPurchases.UpdatePurchase(new PurchaseInfo { orderId = parts[0], productId = parts[1], purchaseState = parts[2] });
	}
}
