/*
 * Lists the five modifiers of a variable total column; Default is the first member, so it is the
 * zero value.
 */
namespace Ultima.Reporting
{
    public enum VariableTotalColumnModifier
    {
        Default,
        In,
        Add,
        Sub,
        Out
    }
}
