/*
 * Builds each level's castle from a pool of CastleBlock instances, drops it into place, and tracks
 * the blocks still standing. On StartGame, Clear deactivates every pooled block and moves the
 * castle to the fall start. BuildCastle then lays out random column heights, places the blocks,
 * scatters bounty and starts the fall; the subscription order makes Clear run first. FixedUpdate
 * animates the fall and counts time while blocks remain. Destroyed blocks reach OnBlockDestroyed
 * through the static BlockDestroyed event. That handler spawns a bounty bag from a separate pool,
 * removes the block, and raises CastleDestroyed once none are left.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class Castle : MonoBehaviour {

	public static CastleEvent CastleDestroyed;
	public static CastleBlockEvent BlockDestroyed = null;
	public static CastleEvent CastleHealthChanged;

	/// <summary>
	/// Static, so it is shared by all instances and readable through TimeTaken without a reference.
	/// </summary>
	static float secondsTaken;

	public int castleLevel = 1;

	public int blockPoolSize = 30;
	public int bountyBagPoolSize = 10;
	int nextBlockIndex;
	CastleBlock[] blockPool;
	List<CastleBlock> currentBlocks;

	StatsCalculator.LevelStats levelStats;

	InstancePool bountyBags = new InstancePool();

	int totalHealth;
	public int castleBlockAmount = 6;

	public int width = 5;
	public int height = 6;

	public Transform fallStartOrigin;
	public Transform fallStopOrigin;
	public AudioClip[] castleFallBeginSound;
	public AudioClip[] castleFallLandSound;

	float fallSpeed;
	public float gravity = 1f;
	bool falling;

	void Awake(){
		bountyBags.Initialize("BountyBags", bountyBagPoolSize, "Prefab/BountyBag");
		GameMaster.StartGame += Clear;
		GameMaster.StartGame += BuildCastle;
		GameMaster.ClearSavedData += ClearBountyBags;
		BlockDestroyed += OnBlockDestroyed;
		BountyBag.BountyBagCollected += OnBountyBagCollected;
		Initialize();
	}

	void Initialize(){
		currentBlocks = new List<CastleBlock>();
		blockPool = new CastleBlock[blockPoolSize];
		GameObject castleBlockPrefab = Resources.Load<GameObject>("Prefab/CastleBlock");
		for (int i = 0; i < blockPoolSize; i++){
			GameObject block = Instantiate(castleBlockPrefab);
			block.transform.SetParent(transform);
			blockPool[i] = block.GetComponent<CastleBlock>();
			blockPool[i].Deactivate();
		}
	}

	void FixedUpdate(){
		if (falling){
			
			// MoveTowards never overshoots its target, so the exact equality test below is
			// eventually met.
			transform.position = Vector3.MoveTowards(transform.position, fallStopOrigin.position, fallSpeed * Time.fixedDeltaTime);
			// The speed grows linearly each step, giving an accelerating fall.
			fallSpeed += gravity * Time.fixedDeltaTime;

			if (transform.position == fallStopOrigin.position){
				falling = false;
				fallSpeed = 0f;
				AudioSourceManager.global.PlaySound(castleFallLandSound, "Castle");
				CameraShake.TriggerShake();
			}
		}

		if (currentBlocks.Count > 0){
			// The timer also runs during the fall, from the moment BuildCastle places blocks.
			secondsTaken += Time.fixedDeltaTime;
		}
	}

	public bool IsFalling{
		get{
			return falling;
		}
	}

	public float TotalHealth{
		get {
			return totalHealth;
		}
	}

	public static TimeSpan TimeTaken{
		get{
			return TimeSpan.FromSeconds(secondsTaken);
		}
	}

	// queries current health of castle, sums up all block healths,
	// because block healths only change with taps
	public float CurrentHealth{
		// An empty castle reports 0.
		get{
			float currentHealth = 0f;
			foreach (CastleBlock cb in currentBlocks){
				currentHealth += cb.health;
			}
			return currentHealth;
		}
	}

	public CastleBlock GetRandomCastleBlock(){
		if (currentBlocks.Count > 0){
			return currentBlocks[UnityEngine.Random.Range(0, currentBlocks.Count)];
		} else {
			return null;
		}
	}

	void OnBlockDestroyed(CastleBlock block){
		// The Contains check ensures only blocks of the current castle spawn a bag and are
		// removed, and only once each.
		if (currentBlocks.Contains(block)){
			if (block.bounty > 0) {
				BountyBag bag = bountyBags.GetNextObject<BountyBag>();
				bag.Spawn(block.position ,block.bounty);
			}
			currentBlocks.Remove(block);

		}

		if (currentBlocks.Count == 0 && CastleDestroyed != null){
			CastleDestroyed();
		}
	}

	void ClearBountyBags(){
		bountyBags.DeactivateAll();
	}

	void OnBountyBagCollected(BountyBag bag){
	}

	void Clear(){
		
		foreach (CastleBlock block in blockPool){
			block.Deactivate();
		}

		transform.position = fallStartOrigin.position;
		fallSpeed = 0f;

	}

	CastleBlock BuildBlock(Vector2 position){
		// The index wraps back to 0 after the last slot, so a castle must need no more blocks than
		// blockPoolSize for every placed block to be distinct.
		CastleBlock block = blockPool[nextBlockIndex];
		// maxHealth must be set before Reset, because Reset copies it into health.
		block.maxHealth = levelStats.bricksHealth;
		block.Reset();
		block.Relocate(position);
		currentBlocks.Add(block);
		if (nextBlockIndex < blockPoolSize - 1){
			nextBlockIndex++;
		} else {
			nextBlockIndex = 0;
		}
		return block;
	}

	void BuildCastle(){
		nextBlockIndex = 0;
		currentBlocks.Clear();
		levelStats = GameMaster.levelStats;
		castleBlockAmount = levelStats.bricksCount;
		totalHealth = levelStats.bricksCount * levelStats.bricksHealth;

		UnityEngine.Random.seed = UnityEngine.Random.Range(0, 3000);
		int[] heights = new int[width];
		int blocksCreated = 0;
		int index = 0;
		// Castles under 15 blocks use only the first two thirds of the columns: with width 5 that
		// is 10 / 3 = 3 columns.
		int lastBlockIndex = castleBlockAmount < 15 ? width * 2 / 3 : width;

		// Each pass puts between 1 and (remaining minus 1) blocks on the current column, clamped
		// to that column's free height. The integer Range excludes its maximum, so with 8 blocks
		// to place and 3 built, Range(1, 5) gives 1 to 4. With one block left, Range(1, 1) returns
		// 1.
		while (blocksCreated < castleBlockAmount){
			// wie viele Kaestchen erstell ich?
			int number = Mathf.Clamp(
				UnityEngine.Random.Range(
					1,
					castleBlockAmount - blocksCreated),
				1,
				height - heights[index]
			);

			// fuege die soeben erstellte Anzahl an gebauten Kaestchen hinzu
			blocksCreated += number;

			// fuege die Kaestchen auf den richtigen Stapel
			heights[index] += number;

			// i cannot do walls wider than width;
			if (index < lastBlockIndex - 1){
				// Columns are filled round-robin from 0 to lastBlockIndex minus 1.
				index++;
			} else {
				index = 0;
			}

		}

		// Jetzt wird noch n bisschen verdreht!

		for (int i = 0; i < lastBlockIndex - 1; i++){
			// Heights are swapped to vary which side is tall. Because the integer upper bound is
			// exclusive, the last used column keeps its height.
			int indexToSwap = UnityEngine.Random.Range(i, lastBlockIndex - 1);
			if (indexToSwap != i){
				int oldValue = heights[i];
				heights[i] = heights[indexToSwap];
				heights[indexToSwap] = oldValue;
			}
		}

		for (int i = 0; i < height; i++){
	
			for (int j = 0; j < lastBlockIndex; j++){

				if (i < heights[j]){

					// Columns are centred on local x = 0, so 3 columns sit at x = -1, 0 and 1, and
					// row i sits at local y = i.
					Vector2 blockPosition = new Vector2(j - lastBlockIndex / 2f + 0.5f, i);

					BuildBlock(blockPosition);

				}
			}
		}

		// and add bounty stolen from players empire

		// spread the bounty over a third of the castle blocks
		int bountyCastleBlocksAmount = (castleBlockAmount / 3) + 1;
		// Integer division: 10 blocks give 4 bounty blocks, and a bounty of 100 gives 25 each,
		// with any remainder dropped. A block can be picked twice and then holds a double share.
		int bountyPerCastleBlock =  levelStats.bounty / bountyCastleBlocksAmount;

		// divide bounty by those bricks i picked
		for (int i = 0; i < bountyCastleBlocksAmount; i++){
			currentBlocks[UnityEngine.Random.Range(0, currentBlocks.Count)].AddBounty(bountyPerCastleBlock);
		}
		foreach(CastleBlock c in currentBlocks){
			// Tiles are chosen only after every block is placed, because SetTile raycasts for
			// neighbours.
			c.SetTile();
		}

		// Invoked without a null check, so CastleHealthChanged needs a subscriber.
		CastleHealthChanged();

		AudioSourceManager.global.PlaySound(castleFallBeginSound, "Castle");

		secondsTaken = 0f;
		// The fall starts from the position Clear set, and FixedUpdate carries it down to
		// fallStopOrigin.
		falling = true;
	}

}
