/// <summary>
/// The hangar's lower widget (ConstructorWidget): switches its groups by index.
/// </summary>
public interface IDownWidgetConstructor : IConstructorWidget
{
}
