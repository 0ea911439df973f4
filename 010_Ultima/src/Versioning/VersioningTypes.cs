using System;

namespace Ultima.Versioning
{
    /// <summary>
    /// The metadata changes between two branches, as IVersionService.ApplyChanges takes them.
    /// </summary>
    [Serializable]
    public class Changeset
    {
    }

    /// <summary>
    /// One version in the history of a tag.
    /// </summary>
    [Serializable]
    public class VersionSummary
    {
    }
}

namespace Ultima.Metadata.Validation
{
    /// <summary>
    /// What applying a changeset found.
    /// </summary>
    [Serializable]
    public class ValidationResults
    {
    }
}
