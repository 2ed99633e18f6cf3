using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;

namespace BRIRONIX.DocumentFactory
{
    /// <summary>
    /// Text recognition of a (multi-page) TIFF by the tesseract program. The result holds one entry
    /// per page: the page number from 1 and the page's text.
    /// </summary>
    public class OCR
    {
        private const int TimeOut = 600000;

        private string _Language = "eng";
        private string _ServerPath = string.Empty;

        /// <summary>
        /// Tesseract language code, e.g. "eng".
        /// </summary>
        public string language
        {
            get { return _Language; }
            set { _Language = value; }
        }

        /// <summary>
        /// Application folder; a "tessdata" folder in it holds extra language data.
        /// </summary>
        public string ServerPath
        {
            get { return _ServerPath; }
            set { _ServerPath = value; }
        }

        public NameValueCollection doOCR(byte[] inputFile)
        {
            NameValueCollection result = new NameValueCollection();
            string tempFile = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(tempFile, inputFile);

                string tessData = Path.Combine(_ServerPath ?? string.Empty, "tessdata");
                ProcessStartInfo info = new ProcessStartInfo("tesseract",
                    string.Format("\"{0}\" stdout -l {1}{2}", tempFile, _Language,
                        Directory.Exists(tessData) ? string.Format(" --tessdata-dir \"{0}\"", tessData) : string.Empty));
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                info.CreateNoWindow = true;

                using (Process tesseract = Process.Start(info))
                {
                    var output = tesseract.StandardOutput.ReadToEndAsync();
                    var error = tesseract.StandardError.ReadToEndAsync();
                    if (!tesseract.WaitForExit(TimeOut))
                    {
                        tesseract.Kill();
                        throw new TimeoutException("OCR did not finish in time!");
                    }
                    if (tesseract.ExitCode != 0)
                    {
                        throw new InvalidOperationException(string.Format("OCR failed: {0}", error.Result.Trim()));
                    }

                    // Pages are separated by a form feed, which also ends the last page.
                    string[] pages = output.Result.Split('\f');
                    for (int i = 0; i < pages.Length; i++)
                    {
                        if (i < pages.Length - 1 || !string.IsNullOrWhiteSpace(pages[i]))
                        {
                            result.Add((i + 1).ToString(), pages[i].Trim());
                        }
                    }
                }
            }
            finally
            {
                File.Delete(tempFile);
            }
            return result;
        }
    }
}
