/*
 * Paged report request: PageIndex and PageSize pick the page, and GroupId, StoreId, StockState and
 * date filter it.
 */
namespace VelviMex.UserInterface.ViewModels.Report;

public class ReportGetMojudiKalaViewModel
{
    public int PageIndex { get; set; }

    public int PageSize { get; set; }

    public int GroupId { get; set; }

    public int StoreId { get; set; }

    public int StockState { get; set; }

    public DateTime date { get; set; }
}
