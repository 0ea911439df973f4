namespace Xamarin.Components
{
	/// <summary>
	/// Platforms a component can ship libraries for; ComponentTargetUtility maps them to lib folder names.
	/// </summary>
	public enum ComponentTarget
	{
		Android,
		iOS,
		WinPhone_7_0,
		WinPhone_7_1,
		Mobile,
	}
}
