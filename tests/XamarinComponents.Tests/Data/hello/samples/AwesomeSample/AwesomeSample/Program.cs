/*
 * Sample console program that prints the greeting Greeter.Hello builds for "world".
 */
using System;

namespace AwesomeSample
{
	static class Program
	{
		static void Main ()
		{
			Console.WriteLine (Awesome.Greeter.Hello ("world"));
		}
	}
}
