using UnityEngine;
using Xunit;

public class HomeStageSortTest
{
	[Fact]
	public void LaysChildrenOnItsGridAfterAFrame()
	{
		var stage = new GameObject("HomeStage").AddComponent<HomeStageSort>();
		stage.startPoint = new Vector3(1, 2, 0);
		stage.spaceX = 0.5f;
		stage.spaceY = 1;
		for (int i = 0; i < 6; i++)
			new GameObject("Slot" + i).transform.SetParent(stage.transform);

		EngineLoop.RunFrame(1f / 30);

		// Four to a row: child 3 ends row 0, child 5 is row 1, column 1. A row and a column each
		// step spaceX + spaceY.
		AssertNear(new Vector3(1, 2, 0), stage.transform.GetChild(0).localPosition);
		AssertNear(new Vector3(3.0594f, 0.8971f, -3.8461f), stage.transform.GetChild(3).localPosition);
		AssertNear(new Vector3(0.3528f, 0.9459f, -1.282f), stage.transform.GetChild(5).localPosition);
	}

	static void AssertNear(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 1e-3f, expected + " expected, got " + actual);
	}
}
