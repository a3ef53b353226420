/*
 * Each platform waits until its far end is PassedDistance behind the player. It then returns its
 * pooled children to their pools, asks the creator for the next platform and advances the
 * creator's running length. Touching its last EdgeDistance metres flags an achievement.
 */
using UnityEngine;

public class Platform : MonoBehaviour
{
	private static readonly string[] Pools = { "Platforms", "Gems", "Obstacles" };
	public int PlatformLength;
	public float PassedDistance = 20;
	public float EdgeDistance = 3;
	private PlatformCreator _pc;
	private GameController _gc;

	void Awake()
	{
		_pc = GameObject.FindWithTag("PlatformCreator").GetComponent<PlatformCreator>();
		_gc = GameObject.Find("GameController").GetComponent<GameController>();
	}

	void Update()
	{
		// E.g. z -100 with length 5 and 10 m sections ends at -30; with the player at 0 and
		// PassedDistance 20, -30 is not above -20, so it despawns.
		if (transform.position.z + (PlatformLength + 2) * _pc.SectionLength > PlayerControls.player.transform.position.z - PassedDistance)
			return;
		foreach (Transform piece in transform)
		{
			foreach (string pool in Pools)
			{
				if (PoolManager.Pools[pool].IsSpawned(piece))
				{
					piece.parent = PoolManager.Pools[pool].transform;
					PoolManager.Pools[pool].Despawn(piece);
				}
			}
		}
		// The track comes to the player, so the next platform's offset is counted from the distance run.
		_pc.CreatePlatform(_pc.TotalPlatformLength - (int)_gc.TotalDistance);
		// E.g. (5 + 2) sections of 10 m plus a gap of 4 add 74 m.
		_pc.TotalPlatformLength += (_pc.PlatformLength + 2) * (int)_pc.SectionLength + _pc.PlatformGap;
		Destroy(gameObject);
	}

	void OnTriggerEnter(Collider collision)
	{
		// Only the feet trigger counts, and only beyond the edge line, bounds.max.z -
		// EdgeDistance.
		if (collision.GetComponent<ChaoCol>() && collision.transform.position.z > GetComponent<BoxCollider>().bounds.max.z - EdgeDistance)
			PlayerControls.player.didIAchiv = true;
	}
}
