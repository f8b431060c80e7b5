/*
 * Contract that converts payment view models into domain transaction items, with an IsPositive
 * flag passed alongside the list.
 */
using VelviMex.Core.Domian;
using VelviMex.UserInterface.ViewModels.Payment;
using System.Collections.Generic;

namespace VelviMex.UserInterface.Factories;

public interface IPaymentFactory
{
    public List<TransactionItem> PrepareTransactionItemsOfPayment(List<PaymentViewModel> payments, bool IsPositive);
}
