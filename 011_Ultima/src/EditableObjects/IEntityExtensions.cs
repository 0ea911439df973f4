/*
 * Copies dictionary entries onto an entity through its indexer, doing nothing if the entity or the
 * dictionary is null.
 */
using System.Collections.Generic;
using System.Linq;
using Ultima.ClassDescriptors;

namespace Ultima.EditableObjects
{
	public static class IEntityExtensions
	{
		public static void SetPropertyValues(this IEntity entity, IDictionary<string, object> propertyValues)
		{
			if (entity == null || propertyValues == null)
			{
				return;
			}
			var descr = entity.ClassDescriptor;
			// Keys with no same-named property in the class descriptor are dropped, and the name
			// match is case-sensitive.
			var matches = propertyValues
				.Where(pair => descr.Properties.Any(p => p.Name == pair.Key))
				.ToDictionary(p => p.Key, p => p.Value); 
			foreach (var pair in matches)
			{
				entity[pair.Key] = pair.Value;
			}
		}
	}
}
