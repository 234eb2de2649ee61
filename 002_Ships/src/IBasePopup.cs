/// <summary>
/// A popup that can be shown, hidden and asked whether it is showing.
/// </summary>
public interface IBasePopup
{
    void Hide();
    void Show();
    bool IsShowing();
}
