using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LTBezierTests
{
	static void Near(Vector3 expected, Vector3 actual) => Assert.True((expected - actual).magnitude < 0.01f, expected + " != " + actual);

	[Fact]
	public void PointWalksTheCurveByArcLength()
	{
		Vector3 start = new Vector3(0, 0, 0), end = new Vector3(10, 0, 0);
		LTBezier arch = new LTBezier(start, new Vector3(0, 10, 0), new Vector3(10, 10, 0), end, 0.05f);
		Near(start, arch.point(0));
		Near(end, arch.point(1));

		// All control points at the start: t runs unevenly along the line, arc length evenly.
		LTBezier line = new LTBezier(start, start, start, new Vector3(3, 4, 0), 0.05f);
		Assert.Equal(5f, line.length, 3);
		Near(new Vector3(1.5f, 2, 0), line.point(0.5f));
	}
}
