/*
 * Handles pickups that the car tagged Camaro touches. Each element kind either reports to
 * GameLogic or to the car's Nitrous component, and plays its sound. The pickup is then deactivated
 * rather than destroyed.
 */
using UnityEngine;

public class Collectible : MonoBehaviour {

    public enum CollectibleElement {
        FUEL = 0
        ,COIN = 1
        ,NITROSO = 2
        ,MISSILE = 4
    }
    
    public CollectibleElement element;

	bool auxDestroy = true;
		
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.tag == "Camaro") {
			// Reset on each touch, so an earlier refused missile does not keep the pickup alive.
			auxDestroy = true;
			switch (element) {
			case CollectibleElement.FUEL:
				GameLogic.collectedFuel();
				SoundManager.Play(SoundManager.AudioClipElement.FUEL);
				break;
			
			case CollectibleElement.COIN:
				GameLogic.collectedCoin();
				SoundManager.Play(SoundManager.AudioClipElement.COIN);
				break;
			
			case CollectibleElement.NITROSO:
				SoundManager.Play(SoundManager.AudioClipElement.NITROSO);
				other.GetComponent<Nitrous>().CollectedNitrous();
				break;
			
			case CollectibleElement.MISSILE:
				if (GameLogic.canPickUpMissile()){
					GameLogic.collectedMissile();
					SoundManager.Play(SoundManager.AudioClipElement.MISSILE);
				}
				else {
					// When GameLogic refuses the missile, the pickup stays active and can be taken
					// on a later touch.
					auxDestroy = false;
				}
				break;
			}

			//Por defecto desactivamos el objeto...
			if (auxDestroy) gameObject.SetActive(false);
		}
	}
}
