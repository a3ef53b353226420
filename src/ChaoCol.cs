/*
 * Handles triggers for the player's ground sensor, which is a child of the PlayerControls object.
 * Entering or leaving a "Platform" collider sets or clears grounded. Touching a "Gems" collider
 * collects the gem.
 */
using UnityEngine;

public class ChaoCol : MonoBehaviour {
	PlayerControls PC;
	GameController GC;
	public ParticleEmitter GemPickupEffect;
	private ParticleEmitter PickUpEffectCopy;
	Transform pTransform;
	
	void Awake(){
		PC = transform.parent.GetComponent<PlayerControls>();
		GC = GameObject.Find("GameController").GetComponent<GameController>();
	}
	void OnTriggerEnter(Collider collision){
		if(collision.tag=="Platform")
		{				
			PC.grounded=true;	
			PC.hitTheGround();
		}else if(collision.tag == "Gems"){

			pTransform = collision.transform;

			if(GemPickupEffect){
				// The effect and coin sound only play when an effect prefab is assigned. The
				// spawned effect is parented to the gem's parent so it moves with the level.
				PickUpEffectCopy = PoolManager.Pools["Efects"].Spawn(GemPickupEffect,pTransform.position, pTransform.rotation);
				PickUpEffectCopy.transform.parent = pTransform.parent;
				PC.PlayCoin();
			}
			GC.TotalGems++;
			// While the star is active, each gem counts twice, so ten gems add 20.
			if(GC.StarActive == true){
				GC.TotalGems++;
			}
			GC.Gemas.text = GC.TotalGems.ToString();
			
			// The gem is reparented under the pool before despawning, so it returns to the pool's
			// hierarchy.
			pTransform.parent = PoolManager.Pools["Gems"].transform;
			PoolManager.Pools["Gems"].Despawn(pTransform);
		}
	}
	void OnTriggerExit(Collider collision){
		if(collision.tag == "Platform")
		{				
			PC.grounded=false;	
			
		}
	}
}
