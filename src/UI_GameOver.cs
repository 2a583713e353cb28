/// <summary>
/// GameOverStatus marks a lost round whose window may reopen; NextLife makes the next ResetGame
/// keep the taps left.
/// </summary>
public class UI_GameOver : UI_Window
{
	public bool NextLife, GameOverStatus;
}
