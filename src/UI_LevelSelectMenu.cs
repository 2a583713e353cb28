/// <summary>
/// Adds no members; the LevelSelectMenu window uses UI_Window's Open, Close and IsOpen.
/// </summary>
public class UI_LevelSelectMenu : UI_Window
{
}
