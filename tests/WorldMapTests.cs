using UnityEngine;
using Xunit;

public class WorldMapTests : GameTest {
	[Fact]
	public void CameraFocusClosesOnItsCenterEachFrame() {
		Transform center = new GameObject("center").transform;
		center.localPosition = new Vector3(10, 0, 0);
		CameraFocus focus = new GameObject("camera").AddComponent<CameraFocus>();
		focus.center = center;

		Engine.Step(1f / 48);
		Assert.Equal(5f, focus.transform.localPosition.x, 3);
		Engine.Run(1);
		Assert.Equal(10f, focus.transform.localPosition.x, 3);
	}
}
