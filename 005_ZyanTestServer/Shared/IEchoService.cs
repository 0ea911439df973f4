namespace ZyanTest.Shared {
    /// <summary>
    /// Echo service that the server registers and the client calls remotely.
    /// </summary>
    public interface IEchoService {
        string Echo(string message);
    }
}
