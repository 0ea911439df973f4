/*
 * Sends a string straight to a named Windows printer through the spooler API: the text is encoded
 * to bytes, copied into unmanaged memory, then passed to OpenPrinter, StartDocPrinter,
 * WritePrinter and EndDocPrinter in that order. Each call that returns 0 becomes a Win32Exception
 * carrying the last Win32 error code and a message naming the document and printer. The shorter
 * overloads lead into the Encoding overload, the shortest using the system default code page and
 * the name "Untitled document". The printer handle and the unmanaged buffer are released in a
 * finally block however the calls end.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;

namespace Ultima.IO
{
    public static class TextPrintHelper
    {
        // Structure and API declarions:

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct DOC_INFO_1
        {
            /// <summary>
            /// Field order must match the native DOC_INFO_1 layout, since the struct is marshaled
            /// sequentially with ANSI strings.
            /// </summary>
            public string pDocName;
            public string pOutputFile;
            public string pDatatype;
        }

        /// <summary>
        /// PrintText passes this zero-initialized, so every field is null or zero when OpenPrinter
        /// reads it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct PRINTER_DEFAULTS
        {
            public string pDatatype;
            public DEVMODE pDevMode;
            public int DesiredAccess;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
        private struct DEVMODE
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmDeviceName;
            public int dmSpecVersion;
            public int dmDriverVersion;
            public int dmSize;
            public int dmDriverExtra;
            public int dmFields;
            public int dmOrientation;
            public int dmPaperSize;
            public int dmPaperLength;
            public int dmPaperWidth;
            public int dmScale;
            public int dmCopies;
            public int dmDefaultSource;
            public int dmPrintQuality;
            public int dmColor;
            public int dmDuplex;
            public int dmYResolution;
            public int dmTTOption;
            public int dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string dmFormName;
            public int dmUnusedPadding;
            public int dmBitsPerPel;
            public int dmPelsWidth;
            public int dmPelsHeight;
            public int dmDisplayFlags;
            public int dmDisplayFrequency;
        }

        /// <summary>
        /// SetLastError lets Marshal.GetLastWin32Error report why a call returned 0.
        /// </summary>
        [DllImportAttribute("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true)]
        private static extern int OpenPrinter(string pPrinterName, ref IntPtr phPrinter, [MarshalAs(UnmanagedType.Struct)] ref PRINTER_DEFAULTS pDefault);

        [DllImportAttribute("winspool.drv", EntryPoint = "StartDocPrinter", SetLastError = true)]
        private static extern int StartDocPrinter(IntPtr hPrinter, int Level, ref DOC_INFO_1 pDocInfo);

        [DllImportAttribute("winspool.drv", EntryPoint = "EndDocPrinter", SetLastError = true)]
        private static extern int EndDocPrinter(IntPtr hPrinter);

        [DllImportAttribute("winspool.drv", EntryPoint = "WritePrinter", SetLastError = true)]
        private static extern int WritePrinter(IntPtr hPrinter, IntPtr pBuf, int cbBuf, ref int pcWritten);

        [DllImportAttribute("winspool.drv", EntryPoint = "ClosePrinter")]
        private static extern int ClosePrinter(IntPtr hPrinter);

        /// <summary>
        /// An unknown code page makes GetEncoding throw before any printer is opened.
        /// </summary>
        public static void PrintText(string docName, string printerName, int codePage, string textToPrint)
        {
            PrintText(docName, printerName, Encoding.GetEncoding(codePage), textToPrint);
        }

        public static void PrintText(string docName, string printerName, Encoding encoding, string textToPrint)
        {
            int result, dwWritten = 0;
            IntPtr hPrinter = IntPtr.Zero;
            PRINTER_DEFAULTS printerDefaults = new PRINTER_DEFAULTS();
            DOC_INFO_1 documentInfo = new DOC_INFO_1();

            documentInfo.pDocName = docName;
            // Null output file and datatype leave both choices to the spooler.
            documentInfo.pOutputFile = null;
            documentInfo.pDatatype = null;

            // convert text data
            byte[] textData = encoding.GetBytes(textToPrint);
            // The buffer is allocated before the try, so the finally block always frees a pointer
            // that was actually obtained.
            IntPtr pTextData = Marshal.AllocCoTaskMem(textData.Length);
            try
            {
                // The bytes are copied into unmanaged memory because WritePrinter takes a raw
                // pointer and a byte count.
                Marshal.Copy(textData, 0, pTextData, textData.Length);

                // Open the printer.
                result = OpenPrinter(printerName, ref hPrinter, ref printerDefaults);
                // Every spooler call here reports failure by returning 0.
                if (result == 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Printer " + printerName + " cannot be opened.");
                // Start a document.
                result = StartDocPrinter(hPrinter, 1, ref documentInfo);
                if (result == 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Document " + docName + " cannot be started on printer " + printerName + ".");
                // Write your text.
                result = WritePrinter(hPrinter, pTextData, textData.Length, ref dwWritten);
                if (result == 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Document " + docName + " cannot be written to printer " + printerName + ".");

                // EndDocPrinter is skipped if any earlier call throws; the printer handle is
                // closed in the finally block.
                if (EndDocPrinter(hPrinter) == 0)
                    throw new Win32Exception(Marshal.GetLastWin32Error(), "Document " + docName + " cannot be ended on printer " + printerName + ".");
            }
            finally
            {
                // hPrinter starts as zero, so ClosePrinter is skipped when no handle was ever
                // obtained.
                if (hPrinter != IntPtr.Zero)
                    ClosePrinter(hPrinter);
                Marshal.FreeCoTaskMem(pTextData);
            }
        }

        public static void PrintText(string printerName, string textToPrint)
        {
            // The int overload turns the code page back into an Encoding, e.g. on a system whose
            // default is code page 1252, the text is encoded as Windows-1252.
            PrintText("Untitled document", printerName, Encoding.Default.CodePage, textToPrint);
        }
    }
}
