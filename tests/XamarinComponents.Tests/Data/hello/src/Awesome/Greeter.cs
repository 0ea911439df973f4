/*
 * Builds a greeting such as "Hello, world!" from a name; a null name gives "Hello, !".
 */
namespace Awesome
{
	public static class Greeter
	{
		public static string Hello (string name)
		{
			return "Hello, " + name + "!";
		}
	}
}
