/// <summary>
/// Nothing beyond UI_Window; Scene.Print shows PauseText only while this window is open.
/// </summary>
public class UI_PausePopUp : UI_Window
{
}
