/*
 * Declares read-only lookup of a constant value by its string name.
 */
namespace Ultima
{
    public interface IConstantManager
    {
        object this[string name] { get; }
    }
}
