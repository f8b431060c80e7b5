namespace VelviMex.Core.Domian
{
    /// <summary>
    /// Named row template of an HtmlPrint, linked through ParentId.
    /// </summary>
    public class HtmlPrintRow
    {
        public int Id { get; set; }
        public int ParentId { get; set; }
        public string Name { get; set; }
        public string Body { get; set; }
    }
}
