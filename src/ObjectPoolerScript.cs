/*
 * Keeps five pools of reusable game objects, one per prefab, and hands out a free one on request.
 * Awake publishes the instance in the static current, which InitializingScript uses when a respawn
 * marker is hit, and Start then fills each pool with its configured number of inactive copies. A
 * copy counts as free while it is inactive in the hierarchy, so callers take it by activating it
 * and give it back by deactivating it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectPoolerScript : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it is ready before any Start call or trigger in the same scene reads it.
	/// </summary>
	public static ObjectPoolerScript current;
	public GameObject pooledObjectType1;
	public GameObject pooledObjectType2;
	public GameObject pooledObjectType3;
	public GameObject pooledObjectType4;
	public GameObject pooledObjectType5;

	/// <summary>
	/// Initial copies per type. An empty prefab slot skips its pool and leaves its list unset.
	/// </summary>
	public int pooledAmountType1 = 20;
	public int pooledAmountType2 = 5;
	public int pooledAmountType3 = 1;
	public int pooledAmountType4 = 10;
	public int pooledAmountType5 = 10;
	/// <summary>
	/// When every copy is in use, true makes the getters instantiate and keep another copy; false
	/// makes them return null.
	/// </summary>
	public bool willGrow = true;

	List<GameObject> pooledObjectsType1;
	List<GameObject> pooledObjectsType2;
	List<GameObject> pooledObjectsType3;
	List<GameObject> pooledObjectsType4;
	List<GameObject> pooledObjectsType5;
	void Awake()
	{
		current = this;
	}
	// Use this for initialization
	void Start () 
	{

		if (pooledObjectType1 != null) 
		{
			pooledObjectsType1 = new List<GameObject> ();
			for (int i = 0; i < pooledAmountType1; i++) 
			{
				GameObject obj = (GameObject)Instantiate (pooledObjectType1);
				obj.SetActive (false);
				pooledObjectsType1.Add (obj);
			}
		}
		if (pooledObjectType2 != null) 
		{
			pooledObjectsType2 = new List<GameObject> ();
			for (int i = 0; i < pooledAmountType2; i++) 
			{
				GameObject obj = (GameObject)Instantiate (pooledObjectType2);
				obj.SetActive (false);
				pooledObjectsType2.Add (obj);
			}
		}

		if (pooledObjectType3 != null) 
		{
			pooledObjectsType3 = new List<GameObject> ();
			for (int i = 0; i < pooledAmountType3; i++) 
			{
				GameObject obj = (GameObject)Instantiate (pooledObjectType3);
				obj.SetActive (false);
				pooledObjectsType3.Add (obj);
			}
		}

		if (pooledObjectType4 != null) 
		{
			pooledObjectsType4 = new List<GameObject> ();
			for (int i = 0; i < pooledAmountType4; i++) 
			{
				GameObject obj = (GameObject)Instantiate (pooledObjectType4);
				obj.SetActive (false);
				pooledObjectsType4.Add (obj);
			}
		}

		if (pooledObjectType5 != null) 
		{
			pooledObjectsType5 = new List<GameObject> ();
			for (int i = 0; i < pooledAmountType5; i++) 
			{
				GameObject obj = (GameObject)Instantiate (pooledObjectType5);
				obj.SetActive (false);
				pooledObjectsType5.Add (obj);
			}
		}
	}

	/// <summary>
	/// A linear scan returns the first inactive copy. A grown copy is added to the list and
	/// returned as instantiated, without SetActive(false). The other four getters work the same way
	/// on their own lists.
	/// </summary>
	public GameObject GetPooledObjectType1()
	{
		for (int i = 0; i < pooledObjectsType1.Count; i++) 
		{
			if (!pooledObjectsType1[i].activeInHierarchy) 
			{ 
				return pooledObjectsType1 [i];
			}
		}
		if (willGrow) 
		{
			GameObject obj = (GameObject)Instantiate (pooledObjectType1);
			pooledObjectsType1.Add (obj);
			return obj;
		}
		return null;
	}
	public GameObject GetPooledObjectType2()
	{
		for (int i = 0; i < pooledObjectsType2.Count; i++) 
		{
			if (!pooledObjectsType2[i].activeInHierarchy) 
			{ 
				return pooledObjectsType2 [i];
			}
		}
		if (willGrow) 
		{
			GameObject obj = (GameObject)Instantiate (pooledObjectType2);
			pooledObjectsType2.Add (obj);
			return obj;
		}
		return null;
	}
	public GameObject GetPooledObjectType3()
	{
		for (int i = 0; i < pooledObjectsType3.Count; i++) 
		{
			if (!pooledObjectsType3[i].activeInHierarchy) 
			{ 
				return pooledObjectsType3 [i];
			}
		}
		if (willGrow) 
		{
			GameObject obj = (GameObject)Instantiate (pooledObjectType3);
			pooledObjectsType3.Add (obj);
			return obj;
		}
		return null;
	}
	public GameObject GetPooledObjectType4()
	{
		for (int i = 0; i < pooledObjectsType4.Count; i++) 
		{
			if (!pooledObjectsType4[i].activeInHierarchy) 
			{ 
				return pooledObjectsType4 [i];
			}
		}
		if (willGrow) 
		{
			GameObject obj = (GameObject)Instantiate (pooledObjectType4);
			pooledObjectsType4.Add (obj);
			return obj;
		}
		return null;
	}
	public GameObject GetPooledObjectType5()
	{
		for (int i = 0; i < pooledObjectsType5.Count; i++) 
		{
			if (!pooledObjectsType5[i].activeInHierarchy) 
			{ 
				return pooledObjectsType5 [i];
			}
		}
		if (willGrow) 
		{
			GameObject obj = (GameObject)Instantiate (pooledObjectType5);
			pooledObjectsType5.Add (obj);
			return obj;
		}
		return null;
	}
}
