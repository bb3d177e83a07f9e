using UnityEngine;

public class Follower : MonoBehaviour
{
	private const float REFRESH_FOLLOWER_TIME = 0.08f;
	private Transform car;
	private Transform myTransform;
	private Vector3 vecAux;
	
	void Start()
	{
		// FindWithTag returns null when no object has the tag, so .transform throws before the
		// check below can log.
		car = GameObject.FindWithTag ("Camaro").transform;
		
		if(!car)
		{
			Debug.LogError("No se ha encontrado el coche del player buscado por su tag");
		}
		
		myTransform = transform;
		
		InvokeRepeating("UpdateFollower", 0, REFRESH_FOLLOWER_TIME);
	}
	
	private void UpdateFollower()
	{
		// Only z follows the car; x and y stay 0 because vecAux never gets any other value, so the
		// object starts at the origin's height and side.
		vecAux.z = car.position.z;
		
		myTransform.position = vecAux;
	}
}
