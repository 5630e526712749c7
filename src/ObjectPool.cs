/*
 * Holds a list of inactive clones of a template GameObject. The constructor pre-creates capacity
 * clones. GetOne hands out the oldest spare, or a fresh clone when none are left. RecycleObject
 * puts an object back. Handed-out objects stay inactive until the caller activates them.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class ObjectPool
{
	GameObject template;
	public List<UnityEngine.Object> unusedObjects;
	
	public ObjectPool(GameObject template, int capacity)
	{
		this.template = template;
		unusedObjects = new List<UnityEngine.Object>(capacity);
		
		for(int i = 0; i < capacity; i++)
		{
			GameObject obj = Clone(template);
			unusedObjects.Add(obj);
		}
	}
	
	GameObject Clone(GameObject original)
	{
		GameObject gameObj = MonoBehaviour.Instantiate(template,Vector3.zero,Quaternion.identity) as GameObject;
		gameObj.SetActive(false);
		return gameObj;
	}
	
	/// <summary>
	/// Nulls are ignored, but duplicates are not checked and nothing is deactivated here. Recycling
	/// one object twice lets GetOne return it twice.
	/// </summary>
	public void RecycleObject(GameObject obj)
	{
		if(obj != null)
			unusedObjects.Add(obj);
	}
	
	protected UnityEngine.Object GetOne()
	{
		UnityEngine.Object ret = null;
		if(unusedObjects.Count > 0)
		{
			ret = unusedObjects[0];
			unusedObjects.RemoveAt(0);
		}
		else
		{
			ret = Clone(template);
		}
		return ret;
	}
}
