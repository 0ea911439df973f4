/*
 * Serializable record linking an object ID and version ID to comments and an untyped value.
 */
using System;

namespace Ultima.History
{
    [Serializable]
    public class VersionChange
    {
        public long ObjectID { get; set; }
        public long VersionID { get; set; }
        public string VersionComments { get; set; }
        public object Value { get; set; }
    }
}
