/*
 * Keeps this object level with the player car along z, and refreshes every 0.08 s instead of every
 * frame.
 */
using UnityEngine;

public class Follower : MonoBehaviour
{
	private const float REFRESH_FOLLOWER_TIME = 0.08f;
	private Transform car;
	private Transform myTransform;
	/// <summary>
	/// Its x and y are never set, so the object sits at x 0 and y 0 while it follows the car's z.
	/// </summary>
	private Vector3 vecAux;
	
	void Start()
	{
		GameObject carObject = GameObject.FindWithTag ("Camaro");
		
		if(!carObject)
		{
			Debug.LogError("No se ha encontrado el coche del player buscado por su tag");
			return;
		}
		car = carObject.transform;
		
		myTransform = transform;
		
		InvokeRepeating("UpdateFollower", 0, REFRESH_FOLLOWER_TIME);
	}
	
	private void UpdateFollower()
	{
		vecAux.z = car.position.z;
		
		myTransform.position = vecAux;
	}
}
