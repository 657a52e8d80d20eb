using Xunit;

// The engine's state (input, time, platform, screen) is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MotorBikeTests
{
	[Fact]
	public void KeyboardDriveFromStandstill ()
	{
		BikeScene scene = new BikeScene(false);
		scene.Frame("w");
		Assert.Equal(310f / 16, scene.Bike.FrontWheel.motorTorque);
	}
}
