/// <summary>
/// Gun names with unique explicit values one to twelve, out of declaration order; Null is zero, so
/// it is the default.
/// </summary>
public enum GunNames
{
    Null = 0,
    Condemnation = 3,
    Apparition = 1,
    Piligrim = 8,
    Purgatory = 9,
    Schism = 10,
    Gehenna = 5,
    Longinus = 6,
    Thorns = 12,
    Communion = 2,
    Tithe = 11,
    Parable = 7,
    Exodus = 4,
}
