/*
 * Delegate that reads a value from a component passed as an untyped object.
 */
namespace Ultima
{
	public delegate object DynamicGetValue(object component);
}
