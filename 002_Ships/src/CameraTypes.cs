/// <summary>
/// Four camera views: isometric, rear, front and turret.
/// </summary>
public enum CameraTypes
{
	IsometricCamera,
	RearCamera,
	FrontCamera,
	TurretCamera
}
