namespace VelviMex.Core.Domian
{
    /// <summary>
    /// HTML print template; its repeated rows are HtmlPrintRow records.
    /// </summary>
    public class HtmlPrint
    {
        public int Id { get; set; }
        public string Body { get; set; }
    }
}
