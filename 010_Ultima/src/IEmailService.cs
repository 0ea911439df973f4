/*
 * Declares sending one mail message, optionally as HTML, with attached and embedded file lists.
 */
namespace Ultima
{
    public interface IEmailService
    {
        void SendMail(string addressTo, string addressToName, string subject, string body, string addressFrom, string addressFromName, bool isHtmlBody = false, string[] attachementFiles = null, string[] embeddedFiles = null);
    }
}
