/// <summary>
/// The hangar's left widget (ConstructorWidget): switches its groups by index.
/// </summary>
public interface ILeftConstructorWidget : IConstructorWidget
{
}
