/// <summary>
/// Has no members of its own, so it opens and closes like any UI_Window.
/// </summary>
public class UI_ChallangersPopUp : UI_Window
{
}
