/*
 * Looks up localized text in one embedded resource table. The Ultima.Interfaces.Properties.Strings
 * class owns the only ResourceManager, and the GartaLio.Properties caption classes read through
 * that same instance rather than a manager of their own. Each member does a fresh lookup on every
 * call, so the text follows the current UI culture at that moment.
 */
using System.Globalization;
using System.Resources;

namespace Ultima.Interfaces.Properties
{
    /// <summary>
    /// Strings of this assembly, read from Strings.resx (resource Ultima.Interfaces.Properties.Strings).
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Internal so the caption classes in the other namespace can reach it. The manager caches
        /// the resource sets it loads, so repeated lookups are cheap.
        /// </summary>
        internal static readonly ResourceManager ResourceManager = new ResourceManager("Ultima.Interfaces.Properties.Strings", typeof(Strings).Assembly);

        internal static class Transactions
        {
            /// <summary>
            /// "Document {0} generates bad transactions."
            /// </summary>
            public static string DocumentGeneratesBadTransactions(long documentId)
            {
                // If the key is missing from the table, GetString returns null, and string.Format
                // then throws.
                return string.Format(CultureInfo.CurrentCulture, ResourceManager.GetString("Transactions_DocumentGeneratesBadTransactions"), documentId);
            }
        }
    }
}

namespace GartaLio.Properties
{
    /// <summary>
    /// Captions of the client actions, read from the same resource as Ultima.Interfaces.Properties.Strings.
    /// </summary>
    internal static class Strings
    {
        internal static class MessageBoxAction
        {
            public static string Caption
            {
                get { return Ultima.Interfaces.Properties.Strings.ResourceManager.GetString("MessageBoxAction_Caption"); }
            }
        }

        internal static class PrintTextAction
        {
            public static string Caption
            {
                get { return Ultima.Interfaces.Properties.Strings.ResourceManager.GetString("PrintTextAction_Caption"); }
            }
        }

        internal static class ShowExceptionAction
        {
            public static string Caption
            {
                get { return Ultima.Interfaces.Properties.Strings.ResourceManager.GetString("ShowExceptionAction_Caption"); }
            }
        }
    }
}
