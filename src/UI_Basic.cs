/// <summary>
/// Adds nothing to UI_Window; it only gives the main window a type of its own.
/// </summary>
public class UI_Basic : UI_Window
{
}
