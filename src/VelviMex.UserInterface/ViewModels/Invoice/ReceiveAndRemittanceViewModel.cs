/*
 * Input for a receipt or remittance for one person; IsRecieve picks which, and Payments is null
 * until set.
 */
using VelviMex.UserInterface.ViewModels.Payment;

namespace VelviMex.UserInterface.ViewModels.Invoice;

public class ReceiveAndRemittanceViewModel
{
    public bool IsRecieve { get; set; }
    
    public DateTime Date { get; set; }
    
    public int UserId { get; set; }
    
    public int PersonId { get; set; }
    
    public string Comment { get; set; }
    
    public List<PaymentViewModel> Payments { get; set; }
}
