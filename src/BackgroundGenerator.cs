/*
 * Scatters decorative background sprites (trees, column clusters and moving clouds) over the
 * level's vertical span, once, when the scene starts. Start reads the "UpperLimit" and
 * "BottomLimit" tagged objects to set that span, then runs each enabled generator. Every spawned
 * object is parented under the "LevelGraphics" tagged object. Vertical slots come from dividing
 * the span by a sprite height in StaticValues, with random jitter or random picks layered on top.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundGenerator : MonoBehaviour {
		
	/// <summary>
	/// Both limits are rounded to the nearest multiple of 10, e.g. a y of 47.3 becomes round(4.73)
	/// * 10 = 50.
	/// </summary>
	float top, bottom;
	public List<GameObject> columns = new List<GameObject>();
	public List<GameObject> clouds = new List<GameObject>();
	public bool drawTrees = true, drawColumns = true, drawClouds = true;
	public GameObject backgroundTree, backgroundTreeFaded;
	GameObject levelGraphics;
	// Use this for initialization
	void Start () {
		levelGraphics = GameObject.FindGameObjectWithTag("LevelGraphics");
		top = Mathf.RoundToInt(GameObject.FindGameObjectWithTag("UpperLimit").transform.position.y/10) * 10;
		bottom = Mathf.RoundToInt(GameObject.FindGameObjectWithTag("BottomLimit").transform.position.y/10) * 10;
		if(drawTrees) BackgroundTrees();
		if(drawColumns) BackgroundColumns();
		if(drawClouds) BackgroundClouds();
	}

	void BackgroundTrees() {
		GameObject obj;
		// Slot count is the span over the sprite height, rounded; with top 50, bottom -50 and
		// height 20 this gives 5 trees.
		int numSprites = Mathf.RoundToInt((top - bottom) / StaticValues.treeSpriteYsize);
		int numSpritesFadeTrunk = Mathf.RoundToInt((top - bottom) / StaticValues.treeFadedSpriteYsize);
		for (int i = 1; i <= numSprites; i++) {
			// Because i runs from 1, the first tree sits one slot below top and the last at
			// bottom: 30, 10, -10, -30, -50 in the example above, each moved up to a third of a
			// sprite height either way. X stays near leftBoundary, between -40/6 and +49/6 from
			// it.
			obj = Instantiate(backgroundTree, new Vector2(StaticValues.leftBoundary + Random.Range(-40f/6, 49f/6), top - i * (top - bottom)/numSprites + Random.Range(-StaticValues.treeSpriteYsize/3, StaticValues.treeSpriteYsize/3)), Quaternion.identity) as GameObject;
			obj.transform.parent = levelGraphics.transform;
			
		}
		// The faded trees repeat the same spacing on the right, measured inward from
		// rightBoundary.
		for (int i = 1; i <= numSpritesFadeTrunk; i++) {
			obj = Instantiate(backgroundTreeFaded, new Vector2(StaticValues.rightBoundary - Random.Range(-50f/6, 49f/6), top - i * (top - bottom)/numSpritesFadeTrunk + Random.Range(-StaticValues.treeFadedSpriteYsize/3,StaticValues.treeFadedSpriteYsize/3)), Quaternion.identity) as GameObject;
			obj.transform.parent = levelGraphics.transform;
		}
	}

	void BackgroundColumns() {
		GameObject obj;
		// The columns list must hold at least one prefab, since the random index on an empty list
		// makes the lookup throw.
		int numSprites = Mathf.RoundToInt((top - bottom) / StaticValues.columnSpriteYsize);
		int currentZ = 0;
		for (int i = 0; i < numSprites; i++) {
			int currentCluster;
			// Integer Random.Range excludes its maximum, so each cluster has 2, 3 or 4 columns.
			int numClusterSprites = Random.Range(2,5);
			float columnX = Random.Range(-167f/6, -127f/6);
			for (currentCluster = 0; currentCluster < numClusterSprites; currentCluster++) {
				// A cluster stacks downward from slot i, each column columnFitDistance below the
				// previous one.
				obj = Instantiate(columns[Random.Range(0, columns.Count)], new Vector2(columnX, top - i * (top - bottom)/numSprites - currentCluster * StaticValues.columnFitDistance), Quaternion.identity) as GameObject;
				// currentZ is shared by both sides and only decreases (0, -1, -2, ...), so each
				// later column draws behind every earlier one.
				obj.GetComponent<SpriteRenderer>().sortingOrder = currentZ;
				obj.transform.parent = levelGraphics.transform;
				currentZ--;
			}
			// Skipping the cluster's size plus the loop's own increment leaves one empty slot
			// between clusters; a 3-column cluster at i = 0 makes the next one start at i = 4.
			i += currentCluster;
		}
		// The right-hand pass reuses numSprites and continues currentZ from the left pass.
		for (int i = 0; i < numSprites; i++) {
			int currentCluster;
			int numClusterSprites = Random.Range(2,5);
			float columnX = Random.Range(127f/6, 167f/6);
			for (currentCluster = 0; currentCluster < numClusterSprites; currentCluster++) {
				obj = Instantiate(columns[Random.Range(0,columns.Count)],new Vector2(columnX, top - i * (top - bottom)/numSprites - currentCluster * StaticValues.columnFitDistance), Quaternion.identity) as GameObject;
				obj.GetComponent<SpriteRenderer>().sortingOrder = currentZ;
				obj.transform.parent = levelGraphics.transform;
				currentZ--;
			}
			i += currentCluster;
		}
	}

	void BackgroundClouds() {
		GameObject obj;
		// Integer range, so 5 to 9 clouds, spaced evenly down from top itself.
		int numSprites = Random.Range(5,10);
		for (int i = 0; i < numSprites; i++) {
			// Each cloud prefab needs a MovingClouds component for the calls below.
			obj = Instantiate(clouds[Random.Range(0,clouds.Count)], new Vector2(Random.Range(StaticValues.leftBoundary, StaticValues.rightBoundary), top - i * ((top-bottom) / numSprites)), Quaternion.identity) as GameObject;
			// A cloud on the right half starts heading left (direction -1) and one on the left
			// half heads right, each bouncing between the two boundaries at a random speed from 1
			// to 5.
			if(obj.transform.position.x > 0)
				obj.GetComponent<MovingClouds>().StartMoving(new Vector2(StaticValues.rightBoundary, obj.transform.position.y), new Vector2(StaticValues.leftBoundary, obj.transform.position.y), Vector2.right, -1, Random.Range(1f,5f));
			else
				obj.GetComponent<MovingClouds>().StartMoving(new Vector2(StaticValues.leftBoundary, obj.transform.position.y), new Vector2(StaticValues.rightBoundary, obj.transform.position.y), Vector2.right, 1, Random.Range(1f,5f));
			obj.transform.parent = levelGraphics.transform;
		}
	}
}
