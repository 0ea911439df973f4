/*
 * Serializable client action describing a text print job: device, document name, code page, text
 * and a preview flag, all plain settable properties.
 */
using System; 
using GartaLio.Properties;
using Strings = GartaLio.Properties.Strings;

namespace Ultima.Client.Actions
{
    [Serializable]
    public class PrintTextAction : ClientAction
    {
        private string _deviceName;
        private string _documentName;
        private int _codePage;
        private string _text;
        private bool _displayPreview;


        public PrintTextAction()
        {
            // DeviceName and Text are left null here, while the other three get defaults that
            // callers may overwrite.
            DocumentName = "Untitled";
            CodePage = 1251;
            DisplayPreview = true;
        }


        public string DeviceName { get { return _deviceName; } set { _deviceName = value; } }
        public string DocumentName { get { return _documentName; } set { _documentName = value; } }
        public int CodePage { get { return _codePage; } set { _codePage = value; } }
        public string Text { get { return _text; } set { _text = value; } }
        public bool DisplayPreview { get { return _displayPreview; } set { _displayPreview = value; } }

        public override string Caption
        {
            get
            {
                // The caption comes from localized resources and does not depend on DocumentName.
                return Strings.PrintTextAction.Caption;
            }
        }
    }  
}
