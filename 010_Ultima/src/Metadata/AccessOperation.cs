namespace Ultima.Metadata
{
    /// <summary>
    /// Operation whose access right is checked (rows of KERNEL.ACC_OPERATIONS).
    /// </summary>
    public enum AccessOperation
    {
        Read = 1,
        Create = 2,
        Modify = 3,
        Delete = 4
    }
}
