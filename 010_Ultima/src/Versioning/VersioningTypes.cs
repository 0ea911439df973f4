using System;
using System.Collections.Generic;

using Ultima.Metadata;

namespace Ultima.Versioning
{
    /// <summary>
    /// The metadata changes between two branches, as IVersionService.ApplyChanges takes them.
    /// </summary>
    [Serializable]
    public class Changeset
    {
        public Changeset()
        {
            Operations = new List<VersionOperation>();
        }

        public List<VersionOperation> Operations { get; private set; }
    }

    /// <summary>
    /// One version in the history of a tag.
    /// </summary>
    [Serializable]
    public class VersionSummary
    {
        public long VersionID { get; set; }
        public string Comments { get; set; }
        public DateTime Date { get; set; }
    }
}

namespace Ultima.Metadata.Validation
{
    /// <summary>
    /// Errors found while applying a changeset; valid when there are none.
    /// </summary>
    [Serializable]
    public class ValidationResults
    {
        public ValidationResults()
        {
            Errors = new List<string>();
        }

        public List<string> Errors { get; private set; }

        public bool IsValid
        {
            get { return Errors.Count == 0; }
        }
    }
}
