/*
 * Supplies a queryable table for any reference type given as type argument.
 */
using System.Linq;

namespace Ultima.Linq
{
	public interface ITableSource
	{
		IQueryable<T> GetTable<T>() where T : class;
	}
}
