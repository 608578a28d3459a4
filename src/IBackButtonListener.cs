/// <summary>
/// Receives the Escape key from BackButtonRegister while it is the listener registered last.
/// </summary>
public interface IBackButtonListener
{
	void OnBackButtonClicked();
}
