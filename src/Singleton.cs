/*
 * Generic scene singleton: Instance caches the first object of type T it finds, logging an error
 * if there is none, and Awake destroys the whole GameObject of any later duplicate.
 */
using UnityEngine;

public class Singleton <T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T instance;

	public static T Instance 
	{
		get 
		{
			if (instance == null) 
			{
				instance = (T) FindObjectOfType(typeof(T));
				if (instance == null) 
					Debug.LogError("An instance of " + typeof(T) + 
					               " is needed in the scene, but there is none.");
			}
			return instance;
		}
	}
	
	public virtual void Awake () 
	{
		if(Instance != null && Instance != this)
		{

			DestroyImmediate(gameObject);
		}
	}
}
