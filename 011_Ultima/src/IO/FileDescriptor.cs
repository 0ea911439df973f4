using System;

namespace Ultima.IO
{
    /// <summary>
    /// A file found by <see cref="DirectoryScanner"/>: its name relative to the scanned folder,
    /// size, time of last write and a hash computed on first use.
    /// </summary>
    public class FileDescriptor
    {
        public string Name { get; set; }
        public long Size { get; set; }
        public DateTime LastWriteTime { get; set; }
        public Lazy<string> Hash { get; set; }
    }
}
