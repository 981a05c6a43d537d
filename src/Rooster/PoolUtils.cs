/*
 * Keeps one free list per prefab. Spawn reuses the most recently freed instance and reactivates it
 * at the given position and rotation, or instantiates a new one and records which list owns it.
 * Despawn deactivates an instance and returns it to its owner's list. A per-instance spawn count
 * lets a delayed Despawn, queued through Run.After, tell whether the instance was reused in the
 * meantime. The Rooster class adds nothing to the global one.
 */
using System.Collections.Generic;
using UnityEngine;

// Spawns prefabs (by name from Resources) and keeps despawned instances, inactive, for reuse.
public class PoolUtils
{
	private static Dictionary<Transform, List<Transform>> pools = new Dictionary<Transform, List<Transform>>();
	/// <summary>
	/// Instances made outside Spawn have no owner, so Despawn only hides them.
	/// </summary>
	private static Dictionary<Transform, List<Transform>> owners = new Dictionary<Transform, List<Transform>>();
	private static Dictionary<Transform, int> spawns = new Dictionary<Transform, int>();

	public static Transform Spawn(string name, Vector3 position, Quaternion rotation)
	{
		return Spawn(Resources.Load<Transform>(name), position, rotation);
	}

	public static T Spawn<T>(string name, Vector3 position, Quaternion rotation) where T : Component
	{
		return Spawn(name, position, rotation).GetComponent<T>();
	}

	public static Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
	{
		List<Transform> free;
		if (!pools.TryGetValue(prefab, out free))
		{
			free = pools[prefab] = new List<Transform>();
		}
		// Instances destroyed by a scene load are dropped.
		free.RemoveAll(t => t == null);
		Transform instance;
		if (free.Count > 0)
		{
			instance = free[free.Count - 1];
			free.RemoveAt(free.Count - 1);
			instance.position = position;
			instance.rotation = rotation;
			instance.gameObject.SetActive(true);
		}
		else
		{
			instance = Object.Instantiate(prefab, position, rotation);
			owners[instance] = free;
		}
		spawns[instance] = Spawns(instance) + 1;
		return instance;
	}

	public static void Despawn(Transform instance)
	{
		instance.gameObject.SetActive(false);
		List<Transform> free;
		if (owners.TryGetValue(instance, out free) && !free.Contains(instance))
		{
			free.Add(instance);
		}
	}

	public static void Despawn(Transform instance, float seconds)
	{
		// If an instance with count 1 is despawned and spawned again within the delay, its count
		// becomes 2, so this late call does nothing.
		int spawn = Spawns(instance);
		Run.After(seconds, () =>
		{
			// Skipped once destroyed, or when despawned and spawned again meanwhile.
			if (instance != null && Spawns(instance) == spawn)
			{
				Despawn(instance);
			}
		});
	}

	private static int Spawns(Transform instance)
	{
		int n;
		spawns.TryGetValue(instance, out n);
		return n;
	}
}

namespace Rooster
{
	public class PoolUtils : global::PoolUtils
	{
	}
}
