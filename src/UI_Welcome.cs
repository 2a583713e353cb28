/// <summary>
/// An empty UI_Window; Build creates it open, so it shows at start.
/// </summary>
public class UI_Welcome : UI_Window
{
}
