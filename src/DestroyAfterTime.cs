using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{
	public float LifeTime = 30.0f;
	private float lifeTimer = 0.0F;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		lifeTimer += Time.deltaTime;
		// With the default, the object is removed just after 30 seconds.
		if (lifeTimer > LifeTime) {
			Object.Destroy (gameObject);	
		}
		
	}
}
