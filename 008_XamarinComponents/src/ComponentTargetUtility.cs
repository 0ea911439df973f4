/*
 * Maps lowercase directory names and framework monikers to ComponentTarget values through one
 * static table and a fixed moniker list.
 */
using System;
using System.Collections.Generic;

namespace Xamarin.Components
{
	public static class ComponentTargetUtility
	{
		/// <summary>
		/// Keys are exact and case-sensitive, so "Android" finds nothing; each value appears once,
		/// so ToDirectoryName's reverse scan is unambiguous.
		/// </summary>
		static Dictionary<string, ComponentTarget> targets = new Dictionary<string, ComponentTarget> {
			{ "android", ComponentTarget.Android },
			{ "ios", ComponentTarget.iOS },
			{ "winphone-7.0", ComponentTarget.WinPhone_7_0 },
			{ "winphone-7.1", ComponentTarget.WinPhone_7_1 },
			{ "mobile", ComponentTarget.Mobile },
		};

		/// <summary>
		/// An unknown name gives null rather than throwing.
		/// </summary>
		public static ComponentTarget? FromDirectoryName (string directoryName)
		{
			ComponentTarget target;
			if (targets.TryGetValue (directoryName, out target))
				return target;
			return null;
		}

		public static bool TryFromDirectoryName (string directoryName, out ComponentTarget target)
		{
			return targets.TryGetValue (directoryName, out target);
		}

		/// <summary>
		/// A linear reverse scan; a target missing from the table gives null.
		/// </summary>
		public static string ToDirectoryName (this ComponentTarget target)
		{
			foreach (var kvp in targets) {
				if (kvp.Value == target)
					return kvp.Key;
			}

			return null;
		}

		/// <summary>
		/// Runs lazily, only when enumerated, and lists the most specific target first: the
		/// WindowsPhone71 profile yields WinPhone_7_1, WinPhone_7_0, then Mobile, and an
		/// unrecognized moniker yields nothing.
		/// </summary>
		public static IEnumerable<ComponentTarget> GetTargetsFromMoniker (string moniker)
		{
			if (moniker == "MonoTouch,Version=v1.0" || moniker == "MonoTouch,Version=v4.0") {
				yield return ComponentTarget.iOS;
				yield return ComponentTarget.Mobile;
				yield break;
			} else if (moniker == "Silverlight,Version=v4.0,Profile=WindowsPhone71") {
				yield return ComponentTarget.WinPhone_7_1;
				yield return ComponentTarget.WinPhone_7_0;
				yield return ComponentTarget.Mobile;
				yield break;
			} else if (moniker == "Silverlight,Version=v4.0,Profile=WindowsPhone") {
				yield return ComponentTarget.WinPhone_7_0;
				yield return ComponentTarget.Mobile;
				yield break;
			} else if (moniker.StartsWith ("MonoAndroid,Version=v", StringComparison.Ordinal)) {
				yield return ComponentTarget.Android;
				yield return ComponentTarget.Mobile;
				yield break;
			}
		}
	}
}
