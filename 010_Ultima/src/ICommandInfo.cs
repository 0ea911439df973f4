namespace Ultima
{
    /// <summary>
    /// A command as the command managers list it: the ID to execute it by and its caption.
    /// </summary>
    public interface ICommandInfo
    {
        long ID { get; }

        string Caption { get; }
    }
}
