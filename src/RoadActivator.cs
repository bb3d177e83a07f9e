using UnityEngine;

/// <summary>
/// Pools of the roadside items of the scene (bushes, cactuses and signs). At Start it fills each road
/// piece it holds through BillboardCalculator.
/// </summary>
public class RoadActivator : MonoBehaviour {

	public Transform[] bushes1;
	public Transform[] bushes2;
	public Transform[] cactuses1;
	public Transform[] cactuses2;
	public Transform[] signes;

	/** Tramos de carretera a poblar */
	public BillboardCalculator[] roads;

	void Start () {
		foreach (BillboardCalculator road in roads) {
			road.Populate(this);
		}
	}

	public Transform[] GetNBushes1 (int n) {
		return GetNInactive(bushes1, n);
	}

	public Transform[] GetNBushes2 (int n) {
		return GetNInactive(bushes2, n);
	}

	public Transform[] GetNCactuses1 (int n) {
		return GetNInactive(cactuses1, n);
	}

	public Transform[] GetNCactuses2 (int n) {
		return GetNInactive(cactuses2, n);
	}

	public Transform[] GetNSignes (int n) {
		return GetNInactive(signes, n);
	}

	/// <summary>
	/// n inactive items of the pool. Where the pool runs out the rest of the array stays null.
	/// </summary>
	private Transform[] GetNInactive (Transform[] pool, int n) {
		Transform[] items = new Transform[n];
		int found = 0;
		for (int i = 0; i < pool.Length && found < n; i++) {
			if (!pool[i].gameObject.activeSelf) {
				items[found++] = pool[i];
			}
		}
		return items;
	}
}
