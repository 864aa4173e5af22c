/*
 * Destroys its game object once more than LifeTime seconds have accumulated in its Update calls.
 */
using UnityEngine;

public class LifetimeDestroyer : MonoBehaviour
{
    public float LifeTime;
    private float timer = 0;
	
	
	void Update () {
	    if (timer > LifeTime)
	    {
	        Destroy(gameObject);
	    }
           else
	    {
	        timer += Time.deltaTime; 
	    }
	}

}
