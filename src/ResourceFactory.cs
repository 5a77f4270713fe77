using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pools of the objects that play spawns, kept for reuse.
/// </summary>
public static class ResourceFactory
{
	private static readonly List<GameObject> m_pooledObjects = new List<GameObject>();

	/// <summary>
	/// Destroys the pooled objects and empties the pools.
	/// </summary>
	public static void ClearPools()
	{
		foreach (GameObject pooledObject in ResourceFactory.m_pooledObjects)
		{
			Object.Destroy(pooledObject);
		}
		ResourceFactory.m_pooledObjects.Clear();
	}
}
