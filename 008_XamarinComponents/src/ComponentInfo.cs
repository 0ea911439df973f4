/*
 * Plain metadata record for one component, serialized to JSON under the name "Component"; the
 * install command fills one from a package manifest and writes it to the info cache.
 */
using System;
using Newtonsoft.Json;

namespace Xamarin.Components
{
	[JsonObject ("Component")]
	class ComponentInfo
	{
		public string Name { get; set; }
		public int Id { get; set; }
		public string Alias { get; set; }
		public string Description { get; set; }
		public string Summary { get; set; }
		public string Version { get; set; }
		public string QuickStart { get; set; }
		public string Hash { get; set; }
		public string[] TargetPlatforms { get; set; }
        public string TrialHash { get; set; }
	}
}
