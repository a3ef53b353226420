/*
 * A pickup: when a collider tagged Player enters its trigger, it spawns a pooled particle effect
 * at its position, calls StartStar or DoBonus on the GameController depending on Bonus, and
 * despawns itself back to the Gems pool.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	
	internal GameController GameController;
	internal GameObject Player;
	public Transform PickupEffect;
	internal ParticleEmitter PickUpEffectCopy;
	public bool Bonus;
	
	
	private Transform pTransform;
	
	void Awake(){
		pTransform = transform;
		Player = GameObject.Find("Player");
		if(Player){
			GameController = GameObject.Find("GameController").GetComponent<GameController>();
		} 
	}
	
	
	void OnTriggerEnter(Collider collision) {
		if (collision.tag == "Player") {
			
			if(PickupEffect){
				
				PickUpEffectCopy=PoolManager.Pools["Efects"].Spawn(PickupEffect.particleEmitter,pTransform.position,pTransform.rotation);			
				// Parented to the star's parent so the effect moves with it.
				PickUpEffectCopy.transform.parent = pTransform.parent;
	
			}
			
			if(!Bonus){
				
				GameController.StartStar();
				
			} else {
				
				GameController.DoBonus();
			
			}
			
			pTransform.parent = PoolManager.Pools["Gems"].transform;
			PoolManager.Pools["Gems"].Despawn(pTransform);
			
		}
	}
}
