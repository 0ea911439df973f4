/*
 * Ranks password strength in five ascending levels from None to Insane.
 */
namespace Ultima.Toolbox
{
	public enum PasswordQuality
	{
		None,
		Weak,
		Average,
		Strong,
		Insane,
	}
}
