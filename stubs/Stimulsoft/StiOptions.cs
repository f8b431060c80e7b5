// Stand-in for Stimulsoft.Report.StiOptions (Stimulsoft Reports): the export options the project sets.
namespace Stimulsoft.Report
{
    public static class StiOptions
    {
        public static class Export
        {
            public static class Pdf
            {
                /// <summary>
                /// Writes the digits 0-9 as Arabic-Indic digits in the PDF.
                /// </summary>
                public static bool ConvertDigitsToArabic { get; set; }
            }
        }
    }

    public enum StiExportFormat
    {
        Pdf,
    }

    public class StiPagesRange
    {
        public static StiPagesRange All { get; } = new();
    }
}
