/*
 * Carries an exception's source type name, message and stack trace as plain strings.
 */
namespace Ultima.Exceptions
{
	public interface ITranslatedException
	{
		string SourceTypeName { get; }
		string Message { get; }
		string StackTrace { get; }
	}
}
