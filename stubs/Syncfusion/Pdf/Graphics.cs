// Stand-in for Syncfusion's PDF library (not available here): graphics, fonts, brushes, pens,
// bitmaps and string formats the project calls. It hands on to PDFsharp for the drawing.
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using Syncfusion.Drawing;

namespace Syncfusion.Pdf.Graphics
{
    public class PdfGraphics
    {
        internal readonly XGraphics X;

        internal PdfGraphics(XGraphics x) => X = x;

        /// <summary>Draws the text with its top left corner at the point; "\r\n" starts a new line.</summary>
        public void DrawString(string s, PdfFont font, PdfBrush brush, PointF point) =>
            font.Draw(X, s, brush, point.X, point.Y, float.MaxValue);

        /// <summary>Draws the image at its own size.</summary>
        public void DrawImage(PdfImage image, float x, float y) => X.DrawImage(image.X, x, y);
    }

    public enum PdfFontFamily { Helvetica }

    public enum PdfFontStyle { Regular, Bold }

    public abstract class PdfFont
    {
        internal XFont X;

        static PdfFont() => GlobalFontSettings.FontResolver ??= new SystemFontResolver();

        /// <summary>The width of the widest line and the height of all lines.</summary>
        public SizeF MeasureString(string text)
        {
            using var g = XGraphics.CreateMeasureContext(new XSize(595, 842), XGraphicsUnit.Point, XPageDirection.Downwards);
            var lines = Lines(text);
            return new SizeF((float)lines.Max(l => g.MeasureString(l, X).Width), (float)(lines.Length * X.GetHeight()));
        }

        internal static string[] Lines(string text) => (text ?? "").Replace("\r\n", "\n").Replace('\r', '\n').Split('\n');

        /// <summary>Draws line by line from the top left corner; a line wider than maxWidth wraps
        /// at its spaces. Returns the height used.</summary>
        internal float Draw(XGraphics g, string text, PdfBrush brush, float x, float y, float maxWidth)
        {
            double top = y;
            foreach (var line in Lines(text))
            {
                var rest = line;
                do
                {
                    var part = rest;
                    while (g.MeasureString(part, X).Width > maxWidth && part.TrimEnd().LastIndexOf(' ') > 0)
                        part = part[..part.TrimEnd().LastIndexOf(' ')];
                    g.DrawString(part, X, brush.X, x, top, XStringFormats.TopLeft);
                    top += X.GetHeight();
                    rest = rest[part.Length..].TrimStart();
                } while (rest.Length > 0);
            }
            return (float)(top - y);
        }
    }

    public class PdfStandardFont : PdfFont
    {
        public PdfStandardFont(PdfFontFamily fontFamily, float size, PdfFontStyle style = PdfFontStyle.Regular) =>
            X = new XFont(fontFamily.ToString(), size, style == PdfFontStyle.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
    }

    /// <summary>Helvetica is taken from a sans-serif TrueType font of the system (Liberation Sans,
    /// DejaVu Sans or Arial), embedded into the document.</summary>
    internal class SystemFontResolver : IFontResolver
    {
        private static readonly string[] Regular = { "/usr/share/fonts/truetype/liberation/LiberationSans-Regular.ttf", "/usr/share/fonts/truetype/dejavu/DejaVuSans.ttf", @"C:\Windows\Fonts\arial.ttf" };
        private static readonly string[] Bold = { "/usr/share/fonts/truetype/liberation/LiberationSans-Bold.ttf", "/usr/share/fonts/truetype/dejavu/DejaVuSans-Bold.ttf", @"C:\Windows\Fonts\arialbd.ttf" };

        public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic) => new(isBold ? "bold" : "regular");

        public byte[] GetFont(string faceName) => File.ReadAllBytes((faceName == "bold" ? Bold : Regular).First(File.Exists));
    }

    public class PdfBrush
    {
        internal readonly XBrush X;

        internal PdfBrush(XBrush x) => X = x;
    }

    public static class PdfBrushes
    {
        public static PdfBrush Black => new(XBrushes.Black);
        public static PdfBrush DarkGray => new(XBrushes.DarkGray);
        public static PdfBrush Red => new(XBrushes.Red);
    }

    public class PdfPen
    {
        /// <summary>Null for a transparent pen, which draws nothing.</summary>
        internal readonly XPen X;

        internal PdfPen(XPen x) => X = x;
    }

    public static class PdfPens
    {
        public static PdfPen Black => new(XPens.Black);
        public static PdfPen Transparent => new(null);
    }

    public abstract class PdfImage
    {
        internal XImage X;
    }

    public class PdfBitmap : PdfImage
    {
        /// <summary>Reads the image from the start of the stream, so one stream can serve several bitmaps.</summary>
        public PdfBitmap(Stream stream)
        {
            var copy = new MemoryStream();
            stream.Position = 0;
            stream.CopyTo(copy);
            copy.Position = 0;
            X = XImage.FromStream(copy);
        }

        /// <summary>Width in pixels.</summary>
        public int Width => X.PixelWidth;
    }

    public enum PdfTextAlignment { Left }

    public enum PdfVerticalAlignment { Top }

    public enum PdfWordWrapType { WordOnly }

    /// <summary>The stand-in lays text out left and top aligned, wrapping at words, which is all
    /// that the project asks for.</summary>
    public class PdfStringFormat
    {
        public PdfTextAlignment Alignment { get; set; }
        public PdfVerticalAlignment LineAlignment { get; set; }
        public PdfWordWrapType WordWrap { get; set; }
    }
}
