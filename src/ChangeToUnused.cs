/*
 * Appends "Unused" to this object's tag; for example, "Gems" becomes "GemsUnused", which no longer
 * matches tag checks for "Gems".
 */
using UnityEngine;

public class ChangeToUnused : MonoBehaviour {

	public void changeName()
	{
		gameObject.tag = tag+ "Unused";
	}
}
