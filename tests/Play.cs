using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty world.
public abstract class Play
{
	protected Play()
	{
		Host.Reset();
		global_gameobject.Instance = null;
	}

	protected static void Near(float expected, float actual) => Assert.InRange(actual, expected - 0.01f, expected + 0.01f);

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Near(expected.x, actual.x);
		Near(expected.y, actual.y);
		Near(expected.z, actual.z);
	}
}
