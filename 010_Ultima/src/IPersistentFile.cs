namespace Ultima
{
    /// <summary>
    /// A file kept in the database: its name, size, content and content hash.
    /// </summary>
    public interface IPersistentFile
    {
        string FileName { get; set; }

        long FileSize { get; set; }

        byte[] FileData { get; set; }

        string FileHash { get; set; }
    }
}
