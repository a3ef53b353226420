// Stand-in for the PoolManager asset (outside code, replaced): named pools that reuse inactive instances of a prefab
// and send OnSpawned to each one they hand out.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	internal static readonly List<SpawnPool> all = new List<SpawnPool>();
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
}

public class SpawnPoolsDict
{
	public SpawnPool this[string poolName]
	{
		get { return PoolManager.all.FindLast(p => p && p.poolName == poolName && p.gameObject.active); }
	}
}

public class SpawnPool : MonoBehaviour
{
	public string poolName;
	readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>(ReferenceEqualityComparer.Instance);

	void Awake()
	{
		PoolManager.all.RemoveAll(p => !p);
		PoolManager.all.Add(this);
	}

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		Transform instance = null;
		foreach (KeyValuePair<Transform, Transform> pair in prefabOf)
			if (pair.Value == prefab && pair.Key && !pair.Key.gameObject.activeSelf)
			{
				instance = pair.Key;
				break;
			}
		if (instance == null)
		{
			instance = (Transform)Instantiate(prefab, pos, rot);
			prefabOf[instance] = prefab;
			instance.parent = transform;
		}
		else
		{
			instance.parent = transform;
			instance.position = pos;
			instance.rotation = rot;
			instance.gameObject.SetActive(true);
		}
		instance.gameObject.Send("OnSpawned", null, false);
		return instance;
	}

	public ParticleEmitter Spawn(ParticleEmitter prefab, Vector3 pos, Quaternion rot)
	{
		ParticleEmitter emitter = Spawn(prefab.transform, pos, rot).GetComponent<ParticleEmitter>();
		StartCoroutine(DespawnWhenDone(emitter));
		return emitter;
	}

	IEnumerator DespawnWhenDone(ParticleEmitter emitter)
	{
		yield return new WaitForSeconds(emitter.maxEnergy);
		if (emitter) Despawn(emitter.transform);
	}

	public bool IsSpawned(Transform instance)
	{
		return prefabOf.ContainsKey(instance) && instance.gameObject.activeSelf;
	}

	public void Despawn(Transform instance)
	{
		instance.gameObject.SetActive(false);
	}
}
