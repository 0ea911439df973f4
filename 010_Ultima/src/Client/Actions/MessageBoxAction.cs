/*
 * Serializable client action holding a message and a title as plain settable properties, with no
 * validation or defaults.
 */
using System; 
using Strings=GartaLio.Properties.Strings;

namespace Ultima.Client.Actions
{
    [Serializable]
    public class MessageBoxAction : ClientAction
    {
        private string _message;
        private string _title;

        public string Message { get { return _message; } set { _message = value; } }
        public string Title { get { return _title; } set { _title = value; } }

        public override string Caption
        {
            get
            {
                // Caption is read from the localized resource, not from Title.
                return Strings.MessageBoxAction.Caption;
            }
        }
        public MessageBoxAction()
        {
        }
    }
}
