/*
 * Keeps a GameObject's active state in step with an isActive flag that InstancePool reads to find
 * unused instances.
 */
using UnityEngine;

public class PoolableObject : MonoBehaviour {

	public bool activeOnCreation;
	public bool isActive;

	public void Deactivate() {
		gameObject.SetActive(false);
		isActive = false;
	}

	public void Activate() {
		gameObject.SetActive(true);
		isActive = true;
	}

}
