// Stand-in for Syncfusion's PDF library (not available here): the table (grid) the project draws,
// with cell values, background images, borders, paddings and text brushes. It hands on to PDFsharp.
using PdfSharp.Drawing;
using Syncfusion.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Grid
{
    public class PdfGrid
    {
        internal static readonly PdfFont Font = new PdfStandardFont(PdfFontFamily.Helvetica, 8);

        public PdfGrid() => Rows = new PdfGridRowCollection(this);

        public PdfGridColumnCollection Columns { get; } = new();

        public PdfGridRowCollection Rows { get; }

        /// <summary>Draws the rows from the location down; the columns share the page width left
        /// of a margin as wide as the location's x on both sides.</summary>
        public void Draw(PdfPage page, PointF location)
        {
            float width = (page.Size.Width - 2 * location.X) / Columns.Count, y = location.Y;
            foreach (var row in Rows)
            {
                float x = location.X, height = row.Height;
                foreach (var cell in row.Cells)
                {
                    cell.Draw(page.Graphics.X, new XRect(x, y, width, height));
                    x += width;
                }
                y += height;
            }
        }
    }

    public class PdfGridColumnCollection
    {
        public int Count { get; private set; }

        public void Add(int count) => Count += count;
    }

    public class PdfGridRowCollection : List<PdfGridRow>
    {
        private readonly PdfGrid grid;

        internal PdfGridRowCollection(PdfGrid grid) => this.grid = grid;

        /// <summary>Adds a row with one cell per column.</summary>
        public PdfGridRow Add()
        {
            var row = new PdfGridRow();
            for (int i = 0; i < grid.Columns.Count; i++)
                row.Cells.Add(new PdfGridCell());
            Add(row);
            return row;
        }
    }

    public class PdfGridRow
    {
        private float? height;

        public List<PdfGridCell> Cells { get; } = new();

        /// <summary>The height set, else that of the tallest cell.</summary>
        public float Height { get => height ?? Cells.Max(c => c.Height); set => height = value; }
    }

    public class PdfGridCell
    {
        public object Value { get; set; }

        public PdfGridCellStyle Style { get; } = new();

        /// <summary>The height of the value's lines plus the top and bottom padding.</summary>
        public float Height => PdfGrid.Font.MeasureString(Value?.ToString()).Height + Style.CellPadding.Top + Style.CellPadding.Bottom;

        internal void Draw(XGraphics g, XRect rect)
        {
            if (Style.BackgroundImage != null)
                g.DrawImage(Style.BackgroundImage.X, rect);
            var p = Style.CellPadding;
            g.Save();
            g.IntersectClip(rect);
            PdfGrid.Font.Draw(g, Value?.ToString(), Style.TextBrush ?? PdfBrushes.Black, (float)rect.X + p.Left, (float)rect.Y + p.Top, (float)rect.Width - p.Left - p.Right);
            g.Restore();
            if (Style.Borders.All.X != null)
                g.DrawRectangle(Style.Borders.All.X, rect);
        }
    }

    public class PdfGridCellStyle
    {
        public PdfImage BackgroundImage { get; set; }
        public PdfBorders Borders { get; } = new();
        public PdfPaddings CellPadding { get; set; } = new(2, 2, 2, 2);
        public PdfBrush TextBrush { get; set; }
        public PdfStringFormat StringFormat { get; set; }
    }

    public class PdfBorders
    {
        /// <summary>The pen of all four sides.</summary>
        public PdfPen All { get; set; } = PdfPens.Black;
    }
}
