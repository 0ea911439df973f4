/*
 * Declares a single operation that restarts the web server.
 */
namespace Ultima.WebServices
{
    public interface IWebServiceManager
    {
        void RestartWebServer();
    }
}
