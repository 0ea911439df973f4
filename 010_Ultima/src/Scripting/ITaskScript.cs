/*
 * Contract for a task script, run with its execution time.
 */
using System;

namespace Ultima.Scripting
{
	public interface ITaskScript
	{
		void Execute(DateTime executingTime);
	}
}
