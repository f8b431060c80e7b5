// Stand-in for Stimulsoft.Report.StiReport (Stimulsoft Reports, which no registry here serves).
// A template (.mrt) here is an XML file whose Title element names the report. Render lays out the
// title and then every registered table, a line per cell ("column: value", the value as it came)
// and a blank line between rows; the PDF export writes those lines through PdfPig with a TrueType
// font found on the machine, wrapping any line wider than the page between its margins.
using System.Data;
using System.Xml.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Export;
using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;
using UglyToad.PdfPig.Content;

namespace Stimulsoft.Report
{
    public class StiReport
    {
        private const double FontSize = 10;
        private const double LineHeight = 14;
        private const double Margin = 40;
        private static readonly string[] FontFolders = { "/usr/share/fonts", "/usr/local/share/fonts", @"C:\Windows\Fonts" };

        private readonly List<(string Name, DataTable Table)> _data = new();
        private readonly List<string> _lines = new();
        private string _title = string.Empty;

        public void Load(string path)
        {
            _title = XDocument.Load(path).Root?.Element("Title")?.Value ?? string.Empty;
        }

        public void RegData(string name, DataTable data)
        {
            _data.Add((name, data));
        }

        public void Render()
        {
            _lines.Clear();
            _lines.Add(_title);
            foreach (var (name, table) in _data)
            {
                _lines.Add(string.Empty);
                _lines.Add(name);
                foreach (DataRow row in table.Rows)
                {
                    _lines.Add(string.Empty);
                    _lines.AddRange(table.Columns.Cast<DataColumn>().Select(x => x.ColumnName + ": " + Convert.ToString(row[x])));
                }
            }
        }

        public void ExportDocument(StiExportFormat format, Stream stream, StiPdfExportSettings settings)
        {
            var builder = new PdfDocumentBuilder();
            var font = builder.AddTrueTypeFont(File.ReadAllBytes(FindFontFile()));
            var page = builder.AddPage(PageSize.A4);
            var y = page.PageSize.Height - Margin;
            foreach (var line in _lines)
            {
                var text = StiOptions.Export.Pdf.ConvertDigitsToArabic
                    ? new string(line.Select(c => c >= '0' && c <= '9' ? (char)('\u0660' + c - '0') : c).ToArray())
                    : line;
                foreach (var part in Wrap(page, font, text))
                {
                    if (y < Margin)
                    {
                        page = builder.AddPage(PageSize.A4);
                        y = page.PageSize.Height - Margin;
                    }
                    if (part.Trim().Length > 0)
                        page.AddText(part, FontSize, new PdfPoint(Margin, y), font);
                    y -= LineHeight;
                }
            }
            var bytes = builder.Build();
            stream.Write(bytes, 0, bytes.Length);
        }

        private static IEnumerable<string> Wrap(PdfPageBuilder page, PdfDocumentBuilder.AddedFont font, string line)
        {
            var width = page.PageSize.Width - 2 * Margin;
            var current = string.Empty;
            foreach (var word in line.Split(' '))
            {
                var next = current.Length == 0 ? word : current + " " + word;
                if (current.Length > 0 && page.MeasureText(next, FontSize, new PdfPoint(0, 0), font).Last().EndBaseLine.X > width)
                {
                    yield return current;
                    next = word;
                }
                current = next;
            }
            yield return current;
        }

        private static string FindFontFile()
        {
            return StiFontCollection.FontFiles.FirstOrDefault(x => x.EndsWith(".ttf", StringComparison.OrdinalIgnoreCase))
                ?? FontFolders.Where(Directory.Exists)
                    .SelectMany(x => Directory.EnumerateFiles(x, "DejaVuSans.ttf", SearchOption.AllDirectories))
                    .FirstOrDefault()
                ?? throw new FileNotFoundException("No TrueType font for the PDF export: install DejaVuSans.ttf (fonts-dejavu-core).");
        }
    }
}
