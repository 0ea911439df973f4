/*
 * Declares sending one text message to a phone number.
 */
namespace Ultima
{
    public interface ISmsService
    {
        void Send(string phone, string message);
    }
}
