/*
 * Traversal orders: breadth-first, depth-first and a recursive depth-first variant.
 */
namespace Ultima.Collections
{
	public enum TraverseKind
	{
		BreadthFirst,
		DepthFirst,
		DepthFirstRecursive
	}
}
