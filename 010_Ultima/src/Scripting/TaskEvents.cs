namespace Ultima.Scripting
{
    /// <summary>
    /// Events of a scheduled task run, as logged in its statistics (KERNEL.TASK_EVENTS).
    /// </summary>
    public enum TaskEvents
    {
        Started = 1,
        Finished = 2,
        Failed = 3
    }
}
