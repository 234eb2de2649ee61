/// <summary>
/// Demo target prefab kinds; the only one is a capsule target at zero.
/// </summary>
public enum DemoTargetPrefabTypes
{
	CapsuleTarget01 = 0
}
