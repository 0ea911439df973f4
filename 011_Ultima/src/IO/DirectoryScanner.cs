/*
 * Lists every file under a root directory, recursively, as FileDescriptor objects. Each descriptor
 * has a name relative to the root, a size, a last write time and a hash. The constructor creates
 * the root if it is absent. GetFileNames gathers the relative names at once, and GetFileDescriptor
 * turns each one into a full path through GetFullFileName to read its details.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ultima.Toolbox;

namespace Ultima.IO
{
    public class DirectoryScanner
    {
        public DirectoryScanner(string path)
        {
            this.Path = path;
            // Creating the directory first lets Directory.GetFiles succeed on a new root, which
            // then yields no files.
            Directory.CreateDirectory(this.Path);
        }

        public string Path { get; private set; }

        public virtual IEnumerable<FileDescriptor> GetFiles()
        {
            // The names are read when GetFiles is called, but each descriptor is built only as the
            // sequence is enumerated.
            return GetFileNames().Select(f => GetFileDescriptor(f));
        }

        protected virtual string[] GetFileNames()
        {
            return 
                Directory.GetFiles(Path, "*.*", SearchOption.AllDirectories)
                    .Select(f => NormalizeFileName(f, Path))
                    .ToArray();
        }

        protected static string NormalizePath(string path)
        {
            var separator = System.IO.Path.DirectorySeparatorChar;

            // Null becomes an empty string, and both slash styles become the platform separator.
            return (path ?? String.Empty)
                .Trim()
                .Replace('\\', separator)
                .Replace('/', separator);
        }

        protected internal static string NormalizeFileName(
            string fileName, 
            string basePath = null)
        {
            fileName = NormalizePath(fileName);
            basePath = NormalizePath(basePath);

            if (String.IsNullOrWhiteSpace(fileName) ||
                String.IsNullOrWhiteSpace(basePath))
                return fileName;
            var separator = System.IO.Path.DirectorySeparatorChar;

            // The prefix check ignores case. For example, "C:\Data\sub\a.txt" with base "c:\data"
            // gives "sub\a.txt".
            if (fileName.ToLower().StartsWith(basePath.ToLower()))
            {
                return fileName.Substring(basePath.Length)
                    .TrimStart(separator)
                    .Trim();
            }

            return fileName;
        }

        protected virtual FileDescriptor GetFileDescriptor(string fileName)
        {
            return 
                new FileDescriptor
                {
                    Name = NormalizeFileName(fileName, Path),
                    Size = GetFileSize(fileName),
                    LastWriteTime = GetLastWriteTime(fileName),
                    Hash = GetLazyFileHash(fileName)
                };
        }

        protected virtual string GetFullFileName(string fileName)
        {
            return System.IO.Path.Combine(this.Path, fileName);
        }

        protected virtual Lazy<string> GetLazyFileHash(string fileName)
        {
            // The file is read and hashed only when Value is first accessed, not while scanning.
            return new Lazy<string>(() => 
                HashUtilities.ComputeFileHash(GetFullFileName(fileName)));
        }

        protected virtual long GetFileSize(string fileName)
        {
            var file = new FileInfo(GetFullFileName(fileName));

            return file.Length;
        }

        private DateTime GetLastWriteTime(string fileName)
        {
            var file = new FileInfo(GetFullFileName(fileName));

            return file.LastWriteTime;
        }
    }
}
