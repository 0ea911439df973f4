/*
 * Hands out loggers, either a default one or one chosen by name.
 */
namespace Ultima.Log
{
	public interface ILogManager
    {
        ILogger GetLogger();
        ILogger GetLogger(string name);
    }
}
