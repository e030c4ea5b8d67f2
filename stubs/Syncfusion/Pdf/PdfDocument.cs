// Stand-in for Syncfusion's PDF library (not available here): the document, its pages and the
// point/size types the project calls. It hands on to PDFsharp, so the documents are real PDFs.
using PdfSharp.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Drawing
{
    public struct PointF
    {
        public PointF(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }

    public struct SizeF
    {
        public SizeF(float width, float height) { Width = width; Height = height; }
        public float Width { get; set; }
        public float Height { get; set; }
    }
}

namespace Syncfusion.Pdf
{
    public class PdfDocument
    {
        internal readonly PdfSharp.Pdf.PdfDocument Document = new();

        public PdfDocument() => Pages = new PdfPageCollection(this);

        public PdfPageCollection Pages { get; }

        /// <summary>Writes the document into the stream and leaves the stream open.</summary>
        public void Save(Stream stream)
        {
            foreach (var page in Pages)
                page.Graphics.X.Dispose();
            Document.Save(stream, false);
        }
    }

    public class PdfPageCollection : List<PdfPage>
    {
        private readonly PdfDocument document;

        internal PdfPageCollection(PdfDocument document) => this.document = document;

        /// <summary>Adds an A4 page; drawing coordinates are points from its top left corner.</summary>
        public PdfPage Add()
        {
            var page = new PdfPage(document.Document.AddPage());
            Add(page);
            return page;
        }
    }

    public class PdfPage
    {
        internal PdfPage(PdfSharp.Pdf.PdfPage page)
        {
            Graphics = new PdfGraphics(XGraphics.FromPdfPage(page));
            Size = new SizeF((float)page.Width.Point, (float)page.Height.Point);
        }

        public PdfGraphics Graphics { get; }

        public SizeF Size { get; }
    }

    public class PdfPaddings
    {
        public PdfPaddings(float left, float right, float top, float bottom)
        {
            Left = left; Right = right; Top = top; Bottom = bottom;
        }

        public float Left { get; set; }
        public float Right { get; set; }
        public float Top { get; set; }
        public float Bottom { get; set; }
    }
}
