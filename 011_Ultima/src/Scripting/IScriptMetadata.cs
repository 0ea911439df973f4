/*
 * Exposes a script identifier as a 64-bit value.
 */
namespace Ultima.Scripting
{
	public interface IScriptMetadata
	{
		long ScriptID { get; }
	}
}
