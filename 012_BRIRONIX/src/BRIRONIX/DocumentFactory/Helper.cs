using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;

using PdfSharp.Pdf;
using PdfSharp.Pdf.AcroForms;
using PdfSharp.Pdf.IO;

namespace BRIRONIX.DocumentFactory
{
    /// <summary>
    /// Fills cover pages: each token is replaced by its value, and isTokenFound is set when the
    /// page-count token is still in the document afterwards (it is filled once the pages are
    /// counted). With an empty list the document is only inspected.
    /// </summary>
    public class Helper
    {
        private const string PageCountToken = "$$MESSAGE.XSACT_PAGE_COUNT$$";

        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        /// <summary>
        /// PDF form: the tokens are matched as given (with their $$ delimiters) in the text
        /// fields' values. Viewers redraw the changed fields.
        /// </summary>
        public byte[] PDFCoverPage(byte[] inputBytes, List<KeyValuePair<string, string>> tokenList, ref bool isTokenFound)
        {
            using (MemoryStream input = new MemoryStream(inputBytes))
            using (PdfDocument pdf = PdfReader.Open(input, PdfDocumentOpenMode.Modify))
            {
                if (pdf.AcroForm != null)
                {
                    ReplaceTokens(pdf.AcroForm.Elements.GetArray(PdfAcroForm.Keys.Fields), null, tokenList, ref isTokenFound);
                    pdf.AcroForm.Elements.SetBoolean("/NeedAppearances", true);
                }

                using (MemoryStream output = new MemoryStream())
                {
                    pdf.Save(output, false);
                    return output.ToArray();
                }
            }
        }

        /// <summary>
        /// Word document: the keys come bare and are matched as $$key$$ in the body, headers and
        /// footers, also where Word has split a token over several runs.
        /// </summary>
        public byte[] DOCXCoverPage(byte[] inputBytes, List<KeyValuePair<string, string>> tokenList, ref bool isTokenFound)
        {
            using (MemoryStream docx = new MemoryStream())
            {
                docx.Write(inputBytes, 0, inputBytes.Length);
                using (ZipArchive zip = new ZipArchive(docx, ZipArchiveMode.Update, true))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries.ToList())
                    {
                        if (!Regex.IsMatch(entry.FullName, @"^word/(document|header\d*|footer\d*)\.xml$"))
                        {
                            continue;
                        }

                        XDocument part;
                        using (Stream stream = entry.Open())
                        {
                            part = XDocument.Load(stream);
                        }
                        foreach (XElement paragraph in part.Descendants(W + "p"))
                        {
                            ReplaceTokens(paragraph, tokenList, ref isTokenFound);
                        }
                        using (Stream stream = entry.Open())
                        {
                            stream.SetLength(0);
                            part.Save(stream);
                        }
                    }
                }
                return docx.ToArray();
            }
        }

        /// <summary>
        /// Walks the field tree as plain dictionaries (the typed fields would need fonts); a kid
        /// takes its parent's field type when it has none.
        /// </summary>
        private static void ReplaceTokens(PdfArray fields, string parentType, List<KeyValuePair<string, string>> tokenList, ref bool isTokenFound)
        {
            for (int i = 0; i < fields.Elements.Count; i++)
            {
                PdfDictionary field = fields.Elements.GetDictionary(i);
                string fieldType = field.Elements.ContainsKey(PdfAcroField.Keys.FT) ? field.Elements.GetName(PdfAcroField.Keys.FT) : parentType;
                if (fieldType != "/Tx")
                {
                    continue;
                }

                if (field.Elements.ContainsKey(PdfAcroField.Keys.V))
                {
                    string text = field.Elements.GetString(PdfAcroField.Keys.V);
                    foreach (KeyValuePair<string, string> pair in tokenList)
                    {
                        text = text.Replace(pair.Key, pair.Value);
                    }
                    field.Elements.SetString(PdfAcroField.Keys.V, text);

                    if (text.Contains(PageCountToken))
                    {
                        isTokenFound = true;
                    }
                }
                // The stored appearance still shows the token: without it viewers draw the value.
                field.Elements.Remove("/AP");

                PdfArray kids = field.Elements.GetArray(PdfAcroField.Keys.Kids);
                if (kids != null)
                {
                    ReplaceTokens(kids, fieldType, tokenList, ref isTokenFound);
                }
            }
        }

        private static void ReplaceTokens(XElement paragraph, List<KeyValuePair<string, string>> tokenList, ref bool isTokenFound)
        {
            // Text of this paragraph only, not of paragraphs nested in its text boxes.
            List<XElement> texts = paragraph.Descendants(W + "t").Where(t => t.Ancestors(W + "p").First() == paragraph).ToList();

            foreach (KeyValuePair<string, string> pair in tokenList)
            {
                string token = string.Format("$${0}$$", pair.Key.Trim());
                int index = string.Concat(texts.Select(t => t.Value)).IndexOf(token, StringComparison.Ordinal);
                while (index >= 0)
                {
                    // The value goes where the token starts; the rest of the token is taken out of
                    // the runs it spreads over.
                    int position = 0;
                    foreach (XElement text in texts)
                    {
                        string value = text.Value;
                        int from = Math.Max(index, position);
                        int to = Math.Min(index + token.Length, position + value.Length);
                        if (from < to)
                        {
                            text.Value = value.Substring(0, from - position) + (from == index ? pair.Value : string.Empty) + value.Substring(to - position);
                            text.SetAttributeValue(XNamespace.Xml + "space", "preserve");
                        }
                        position += value.Length;
                    }
                    index = string.Concat(texts.Select(t => t.Value)).IndexOf(token, index + pair.Value.Length, StringComparison.Ordinal);
                }
            }

            if (string.Concat(texts.Select(t => t.Value)).Contains(PageCountToken))
            {
                isTokenFound = true;
            }
        }
    }
}
