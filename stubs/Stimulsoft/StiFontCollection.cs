// Stand-in for Stimulsoft.Base.StiFontCollection (Stimulsoft Reports, which no registry here serves):
// keeps the font files that exist, for the PDF export to use.
namespace Stimulsoft.Base
{
    public static class StiFontCollection
    {
        internal static readonly List<string> FontFiles = new();

        public static void AddFontFile(string filePath, string fontName)
        {
            if (File.Exists(filePath) && !FontFiles.Contains(filePath))
                FontFiles.Add(filePath);
        }
    }
}
