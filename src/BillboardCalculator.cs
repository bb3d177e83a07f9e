/*
 * Places roadside scenery for a RoadActivator. Populate first draws a random kind for each slot,
 * with two slots per row, and counts how many of each kind it drew. It then asks the manager for
 * that many objects of each kind and packs them into one array, grouped by kind. A second pass
 * places each object on a shoulder and activates it.
 */
using UnityEngine;

public class BillboardCalculator : MonoBehaviour
{
	/// <summary>
	/// Number of rows; each row holds one left and one right object.
	/// </summary>
	public int billboardsCount;
	private int bush1Count;
	private int bush2Count;
	private int tree1Count;
	private int tree2Count;
	private int signCount;

	private enum Billboard
	{
		BUSH1,
		BUSH2,
		TREE1,
		TREE2,
		SIGN
	}

	private Billboard[] billboards;
	private float totalProb = 1f;

	/// <summary>
	/// Thresholds are cumulative upper bounds, so each kind gets a 0.2-wide band; a draw of 0.5
	/// passes 0.2 and 0.4 and lands in TREE1.
	/// </summary>
	private const float PROB_BUSH1 = 0.2f;
	private const float PROB_BUSH2 = 0.4f;
	private const float PROB_TREE1 = 0.6f;
	private const float PROB_TREE2 = 0.8f;
	private const float PROB_SIGN = 1f;

	public float roadLength = 200;
	public float leftShoulderX = -15;
	public float rightShoulderX = 15;

	public void Populate(RoadActivator manager)
	{
		int elementPosition = 0;
		// Two slots per row, so 10 rows give 20 slots, read later as left, right, left, right.
		billboards = new Billboard[2*billboardsCount];
		// Row spacing along z: a roadLength of 200 over 10 rows puts rows at 0, 20, up to 180 past
		// this object's z.
		float spaceByBillboard = roadLength / billboardsCount;

		for(int i = 0; i < 2*billboardsCount; i++)
		{
			float probValue = Random.Range(0, totalProb);
			if(probValue < PROB_BUSH1)
			{
				bush1Count++;
				billboards[elementPosition++] = Billboard.BUSH1;
			}
			else if(probValue < PROB_BUSH2)
			{
				bush2Count++;
				billboards[elementPosition++] = Billboard.BUSH2;
			}
	
			else if(probValue < PROB_TREE1)
			{
				tree1Count++;
				billboards[elementPosition++] = Billboard.TREE1;
			}
			else if(probValue < PROB_TREE2)
			{
				tree2Count++;
				billboards[elementPosition++] = Billboard.TREE2;
			}
			else if(probValue < PROB_SIGN)
			{
				signCount++;
				billboards[elementPosition++] = Billboard.SIGN;
			}
		}

		Transform[] sceneBillboards = new Transform[2 * billboardsCount];

		elementPosition = 0;
		int i1ArrayLimit = 0;
		// Each kind fills a block that starts where the previous block ends; with 3 BUSH1 and 2
		// BUSH2, the BUSH2 block starts at index 3 and TREE1 at 5.
		manager.GetNBushes1(bush1Count).CopyTo(sceneBillboards, i1ArrayLimit);
		int i2ArrayLimit = bush1Count + i1ArrayLimit;
		manager.GetNBushes2(bush2Count).CopyTo(sceneBillboards, i2ArrayLimit);
		int i3ArrayLimit = i2ArrayLimit + bush2Count;
		manager.GetNCactuses1(tree1Count).CopyTo(sceneBillboards, i3ArrayLimit);
		int i4ArrayLimit = i3ArrayLimit + tree1Count;
		manager.GetNCactuses2(tree2Count).CopyTo(sceneBillboards, i4ArrayLimit);
		int i5ArrayLimit = i4ArrayLimit + tree2Count;
		manager.GetNSignes(signCount).CopyTo(sceneBillboards, i5ArrayLimit);
		
		for(int i = 0; i < billboardsCount; i++)
		{
			float zPosition = i * spaceByBillboard;
			for(int j = 0; j < 2; j++)
			{
				float xPosition;
				if(j == 0)
					xPosition = leftShoulderX;
				else
					xPosition = rightShoulderX;
					
				Transform billboard = null;
				// The block start indices now act as cursors for each kind, so the n-th slot of a
				// kind gets the n-th object returned for it.
				switch(billboards[elementPosition++])
				{
				case Billboard.BUSH1:
					billboard = sceneBillboards[i1ArrayLimit++];
					break;
				case Billboard.BUSH2:
					billboard = sceneBillboards[i2ArrayLimit++];
					break;
				case Billboard.TREE1:
					billboard = sceneBillboards[i3ArrayLimit++];
					break;
				case Billboard.TREE2:
					billboard = sceneBillboards[i4ArrayLimit++];
					break;
				case Billboard.SIGN:
					billboard = sceneBillboards[i5ArrayLimit++];
					break;
				}
				
				if(billboard != null)
				{
					// Keeps the object's own height and sets only the shoulder x and the row z.
					billboard.position = new Vector3(xPosition, billboard.position.y, zPosition +transform.position.z);
					billboard.gameObject.SetActive(true);
				}			
			}
		}	
		
		//Reseteamos las variables para seguir usandolas en futuras llamdas
		bush1Count = 0;
		bush2Count = 0;
		tree1Count = 0;
		tree2Count = 0;
		signCount = 0;
	}
}
