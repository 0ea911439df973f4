using System;

/// <summary>
/// The component that the server "Sample" publishes and Program calls.
/// </summary>
public interface IServer {
    void TestMethod();
    event EventHandler SomeEvent;
}
