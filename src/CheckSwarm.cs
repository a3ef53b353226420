/*
 * When enabled, greys out this button's sprite and disables its collider if Swarm is unused;
 * otherwise it restores both.
 */
using UnityEngine;

public class CheckSwarm : MonoBehaviour {

	void OnEnable()
	{
			
			UISprite sprite = GetComponentInChildren<UISprite>();
			
			if(sprite != null && !SwarmController.instance.useSwarm)
			{
				sprite.color = Color.gray;
				// The collider is looked up on this object, then on the sprite's parent; no
				// collider leaves only the colour change.
				Collider collider= GetComponent<Collider>();
				if(collider == null){
					collider = sprite.transform.parent.GetComponent<Collider>();
					
				}
				if(collider!= null){
					collider.enabled = false;
				}
			}
			else if(sprite!= null){
				sprite.color = Color.white;
				Collider collider= GetComponent<Collider>();
				if(collider == null){
					collider= sprite.transform.parent.GetComponent<Collider>();
				}
				if(collider != null){
					collider.enabled = true;
				}
			}
			
			
			
	}
}
