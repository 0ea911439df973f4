namespace Xamarin.Components
{
	/// <summary>
	/// A command of the tool; CommandHandler finds the implementations by their CommandHandler
	/// attribute.
	/// </summary>
	public interface ICommandHandler
	{
		string InvokedName { get; set; }
		void Invoke (string[] args);
		void ShowHelp ();
	}
}
