// Stand-in for the PDF export settings of Stimulsoft Reports (Stimulsoft.Report.Export). The
// stand-in always writes every page with a TrueType font embedded; the other settings are kept only.
namespace Stimulsoft.Report.Export
{
    public class StiPdfExportSettings
    {
        public StiPagesRange PageRange { get; set; } = StiPagesRange.All;
        public StiPdfImageCompressionMethod ImageCompressionMethod { get; set; }
        public StiPdfAllowEditable AllowEditable { get; set; }
        public float ImageResolution { get; set; }
        public float ImageQuality { get; set; }
        public bool StandardPdfFonts { get; set; }
        public bool EmbeddedFonts { get; set; }
        public bool UseUnicode { get; set; }
        public bool Compressed { get; set; }
        public bool ExportRtfTextAsImage { get; set; }
        public bool PdfACompliance { get; set; }
    }

    public enum StiPdfImageCompressionMethod
    {
        Jpeg,
    }

    public enum StiPdfAllowEditable
    {
        No,
    }
}
