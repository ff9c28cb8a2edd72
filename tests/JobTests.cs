using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The game's jobs, each through the example's scene as a player would drive it.
public class JobTests {

	[Fact]
	public void StartBuildsStageOneCastleThatFallsLandsAndShakesTheCamera() {
		Game.Start(true);
		Castle castle = Object.FindObjectOfType<Castle>();
		Assert.Equal(6, Game.Blocks().Count);
		Assert.Equal(90, castle.TotalHealth);
		Assert.Equal("90 / 90", Game.Text("Health"));
		Assert.Equal("Stage 1", Game.Text("Stage"));
		Assert.Equal("Gold 0", Game.Text("Gold"));
		Assert.Equal("music intro", Game.Find<AudioSource>("Music").clip.name);
		Vector3 cameraAt = Camera.main.transform.position;
		while (castle.IsFalling) {
			Host.Run(1);
		}
		Assert.Equal(0, castle.transform.position.y);
		Assert.NotEqual(cameraAt, Camera.main.transform.position);
		// one tile a block, picked by its raycasts: a bottom tile on the ground, a top tile under open sky
		List<CastleBlock> blocks = Game.Blocks();
		foreach (CastleBlock block in blocks) {
			Transform[] tiles = block.GetComponentInChildren<SkinManager>().GetComponentsInChildren<Transform>();
			Assert.Equal(2, tiles.Length);
			string tile = tiles[1].name;
			bool above = blocks.Exists(b => b.position == block.position + Vector2.up);
			if (block.position.y > 0) {
				Assert.Equal(!above, new List<string> { "NW", "N", "NE", "T_Top" }.Contains(tile));
			} else if (!tile.StartsWith("T")) {
				Assert.Contains(tile, new List<string> { "SW", "S", "SE" });
			}
		}
	}

}
