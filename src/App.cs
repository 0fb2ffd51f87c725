/*
 * Opens the app's only window, with MainPage as its page.
 */
namespace SinProgressive;

public class App : Application
{
	protected override Window CreateWindow(IActivationState activationState)
	{
		return new Window(new MainPage());
	}
}
