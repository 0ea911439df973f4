/*
 * Delegate that writes a new value to a component, both passed untyped.
 */
namespace Ultima
{
	public delegate void DynamicSetValue(object component, object newValue);
}
