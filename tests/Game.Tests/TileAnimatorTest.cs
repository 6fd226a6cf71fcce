/*
 * Runs a TileAnimator on a bare GameObject through ten quarter-second frames and records after
 * each frame whether its MeshRenderer is enabled. This checks that the tile shows only during the
 * window from StartTime to StartTime plus Duration in each cycle.
 */
using Tiled2Unity;
using UnityEngine;
using Xunit;

public class TileAnimatorTest
{
	[Fact]
	public void ShowsTheTileOnlyInItsSliceOfEachCycle()
	{
		var tile = new GameObject("Tile");
		MeshRenderer meshRenderer = tile.AddComponent<MeshRenderer>();
		TileAnimator animator = tile.AddComponent<TileAnimator>();
		animator.StartTime = 0.5f;
		animator.Duration = 0.5f;
		animator.TotalAnimationTime = 2f;

		string seen = "";
		for (int i = 0; i < 10; i++)
		{
			EngineLoop.RunFrame(0.25f);
			seen += meshRenderer.enabled ? "1" : "0";
		}

		// Timer 0.5 and 0.75 are inside [0.5, 1); 2.25 wraps to 0.25 and 2.5 to 0.5.
		Assert.Equal("0110000001", seen);
	}
}
