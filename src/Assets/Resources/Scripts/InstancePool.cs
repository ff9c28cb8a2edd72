/*
 * Creates a fixed number of copies of a Resources prefab under one container object up front, then
 * hands them out in one of three ways: a scan for an inactive one, a round-robin cursor, or a
 * direct index.
 */
using UnityEngine;

public class InstancePool {

	private PoolableObject[] objectPool;
	private int nextObject = 0;

	public void Initialize(string poolName, int poolSize, string prefabPath) {
		objectPool = new PoolableObject[poolSize];

		GameObject containerObject = new GameObject( poolName );

		GameObject prefabObject = Resources.Load<GameObject>( prefabPath );

		for(int i = 0; i < poolSize; i++) {
			GameObject newObject = Object.Instantiate( prefabObject );
			newObject.transform.SetParent( containerObject.transform );
			PoolableObject poolableObject = newObject.GetComponent<PoolableObject>();
			
			// activeOnCreation decides each instance's starting state and also sets the isActive
			// flag that GetAnyUnused reads.
			if(poolableObject.activeOnCreation) {
				poolableObject.Activate();
			} else {
				poolableObject.Deactivate();
			}

			objectPool[i] = poolableObject;
		}
	}

	public int Count { get { return objectPool.Length; } }

	/// <summary>
	/// Returns the first instance whose isActive is false, or null when every instance is in use.
	/// </summary>
	public T GetAnyUnused<T>() where T : PoolableObject {

		foreach(PoolableObject obj in objectPool) {
			if(!obj.isActive) {
				return ( T ) obj;
			}
		}

		return null;

	}

	public T GetNextObject<T>() where T : PoolableObject {

		if(objectPool.Length > 0) {
			// The cursor cycles 0, 1, 2, 0 for a pool of three, and the returned object may still
			// be in use.
			T result = objectPool[nextObject] as T;

			if(nextObject < objectPool.Length - 1) {
				nextObject++;
			} else {
				nextObject = 0;
			}

			return result;
		}

		return null;

	}

    public T GetObject<T>(int index) where T: PoolableObject {
        // Indexes at or past the pool size return null.
        if( index < objectPool.Length ) {
            return objectPool[index] as T;
        }
        return null;
    }

	public void DeactivateAll() {
		foreach(PoolableObject poolableObject in objectPool) {
			poolableObject.Deactivate();
		}
	}

}
