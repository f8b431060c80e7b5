/*
 * One payment line: integer Type and SubType codes, an Amount and a Comment.
 */
using System;
namespace VelviMex.UserInterface.ViewModels.Payment
{
    public class PaymentViewModel
    {
        public int Type { get; set; }
        public int SubType { get; set; }
        public decimal Amount { get; set; }
        public string Comment { get; set; }
    }
}
