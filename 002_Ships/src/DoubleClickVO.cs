/// <summary>
/// Plain data holder for a click count and two state flags.
/// </summary>
public class DoubleClickVO
{
    public int count;
    
    public bool isStart = false;

    public bool isDoubleClick = false;
}
