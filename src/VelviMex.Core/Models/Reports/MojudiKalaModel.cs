/*
 * Report row in which code, name, store name, count and last buy and sell prices are all
 * preformatted strings.
 */
namespace VelviMex.Core.Models.Reports;
public class MojudiKalaModel
{
    public string code { get; set; }
    public string name { get; set; }
    public string storename { get; set; }
    public string count { get; set; }
    public string lastbuyprice { get; set; }
    public string lastsellprice { get; set; }
}
