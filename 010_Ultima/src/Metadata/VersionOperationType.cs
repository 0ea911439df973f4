namespace Ultima.Metadata
{
    /// <summary>
    /// Typed form of VersionOperation.Operation ("I", "U", "D").
    /// </summary>
    public enum VersionOperationType
    {
        None,
        Create,
        Modify,
        Delete
    }
}
