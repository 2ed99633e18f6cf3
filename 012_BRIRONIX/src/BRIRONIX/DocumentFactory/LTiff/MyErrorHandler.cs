/*
 * Sends LibTiff errors and warnings to the console. Each message is an optional "module: " prefix,
 * then fmt formatted with ap, then ".\n"; warnings also get "Warning, " before the message.
 */
using System;
using System.IO;

using BitMiracle.LibTiff.Classic;

namespace BRIRONIX.DocumentFactory.LTiff
{
    class MyErrorHandler : TiffErrorHandler
    {
        public override void ErrorHandler(Tiff tif, string module, string fmt, params object[] ap)
        {
            using (TextWriter tw = Console.Out)
            {
                if (module != null)
                {
                    tw.Write("{0}: ", module);
                }
                // fmt is used as a composite format string, with ap filling its placeholders.
                tw.Write(fmt, ap);
                tw.Write(".\n");
            }
        }

        public override void WarningHandler(Tiff tif, string module, string fmt, params object[] ap)
        {
            using (TextWriter tw = Console.Out)
            {
                if (module != null)
                {
                    tw.Write("{0}: ", module);
                }
                tw.Write("Warning, ");
                tw.Write(fmt, ap);
                tw.Write(".\n");
            }
        }
    }
}
