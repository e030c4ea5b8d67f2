// Stand-in for an HTML-to-PDF converter (a browser engine that lays out HTML with its styles; none is
// available here): it writes the HTML's text, one block element per line, into an A4 PDF over
// PDFsharp, wrapping long lines and starting a new page when one is full. Images, tables and styles
// are not laid out.
using System.Net;
using System.Text.RegularExpressions;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf
{
    public static class HtmlTextConverter
    {
        private const float Margin = 40;

        public static PdfDocument Convert(string html)
        {
            var document = new PdfDocument();
            var font = new PdfStandardFont(PdfFontFamily.Helvetica, 10);
            PdfPage page = document.Pages.Add();
            float y = Margin;
            foreach (var line in TextLines(html))
            {
                if (y + font.X.GetHeight() > page.Size.Height - Margin)
                {
                    page = document.Pages.Add();
                    y = Margin;
                }
                y += font.Draw(page.Graphics.X, line, PdfBrushes.Black, Margin, y, page.Size.Width - 2 * Margin);
            }
            return document;
        }

        /// <summary>The text of the HTML: scripts and styles dropped, a line per block element or
        /// &lt;br&gt;, cells apart by spaces, entities decoded, empty lines left out.</summary>
        internal static IEnumerable<string> TextLines(string html)
        {
            string text = Regex.Replace(html ?? "", @"<(script|style)\b.*?</\1\s*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<br\s*/?>|</?(p|div|tr|li|h[1-6]|table|ul|ol)\b[^>]*>", "\n", RegexOptions.IgnoreCase);
            text = Regex.Replace(text, @"<[^>]*>", " ");
            return WebUtility.HtmlDecode(text).Split('\n').Select(l => Regex.Replace(l, @"\s+", " ").Trim()).Where(l => l.Length > 0);
        }
    }
}
