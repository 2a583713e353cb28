/// <summary>
/// An empty subclass: all its behaviour is UI_Window showing and hiding it through the CanvasGroup.
/// </summary>
public class UI_Congratulations : UI_Window
{
}
