using System;

namespace Ultima.Toolbox
{
	/// <summary>
	/// Runs an action once, when disposed; it lets a using block undo a temporary change.
	/// </summary>
	public class Disposable : IDisposable
	{
		private Action onDispose;

		public Disposable(Action onDispose)
		{
			this.onDispose = onDispose;
		}

		public void Dispose()
		{
			var action = onDispose;
			onDispose = null;
			if (action != null)
			{
				action();
			}
		}
	}
}
