using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out copies of its prefab and takes them back for reuse.
/// </summary>
public class SimpleObjectPool : MonoBehaviour {
	public GameObject prefab;

	private Stack<GameObject> inactiveInstances = new Stack<GameObject>();

	/// <summary>
	/// A returned object if there is one, else a new copy of the prefab; active either way.
	/// </summary>
	public GameObject GetObject() {
		GameObject spawnedGameObject = inactiveInstances.Count > 0 ? inactiveInstances.Pop() : Instantiate(prefab);
		spawnedGameObject.SetActive(true);
		return spawnedGameObject;
	}

	/// <summary>
	/// The object waits inactive under the pool until it is handed out again.
	/// </summary>
	public void ReturnObject(GameObject toReturn) {
		toReturn.transform.SetParent(transform, false);
		toReturn.SetActive(false);
		inactiveInstances.Push(toReturn);
	}
}
