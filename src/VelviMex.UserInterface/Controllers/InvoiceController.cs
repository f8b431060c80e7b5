/*
 * Serves invoice endpoints: reading one invoice with its items and sale properties, inserting
 * invoices or pre-invoices, recording received payments, and returning a PDF. Insert and Receive
 * both go through the model factory to build a transaction, its items and its sale props, then
 * pass them to the invoice service, which returns the new transaction id. GetInvoice builds an
 * InvoiceServiceViewModel itself from three service lookups. When validation, lookups or model
 * preparation fail, the endpoints return BadRequest with no body.
 */
using VelviMex.Services.Invoices;
using VelviMex.UserInterface.Factories;
using VelviMex.UserInterface.ViewModels.Invoice;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class InvoiceController : ControllerBase
    {
        #region services
        private readonly IInvoiceService _invoiceService;
        private readonly IInvoiceModelFactory _invoiceModelFactory;
        private readonly IWebHostEnvironment _hostEnvironment;
        #endregion

        #region Ctor
        public InvoiceController(IInvoiceService invoiceService, IInvoiceModelFactory invoiceModelFactory, IWebHostEnvironment hostEnvironment)
        {
            _invoiceService = invoiceService;
            _invoiceModelFactory = invoiceModelFactory;
            _hostEnvironment = hostEnvironment;
        }
        #endregion

        #region Invoice
        [Route("/Invoice/GetInvoice")]
        [HttpPost]
        public IActionResult GetInvoice(InvoiceGetInvoiceViewModel model)
        {
            //Validation
            #region Validation
            if (model == null || model.Id <= 0)
                return BadRequest();
            #endregion

            // Filled in order: the header transaction, then its items, then one sale property per
            // item where one exists.
            InvoiceServiceViewModel result = new InvoiceServiceViewModel();

            try
            {
                result.transaction = _invoiceService.GetTransaction(model.Id);
                if (result.transaction == null)
                    return BadRequest();

                result.transactionItems = _invoiceService.GetItemsOfTransaction(model.Id);
                if (result.transactionItems == null)
                    return BadRequest();

                // The service is called once per item, so an invoice with 5 items makes 5 lookups.
                // Items with no sale property are skipped.
                foreach (var item in result.transactionItems)
                {
                    var saleProp = _invoiceService.GetSalePropOfTransactionItem(item.Id);
                    if (saleProp != null)
                        result.saleProps.Add(saleProp);
                }
                // An invoice whose items yield no sale property at all is rejected, even if the
                // transaction and its items were found.
                if (result.saleProps == null || !result.saleProps.Any())
                    return BadRequest();
            }
            catch
            {
                return BadRequest();
            }


            // The view model is wrapped in an anonymous object, so the client receives it under a
            // property named result.
            return Ok(new
            {
                result
            });
        }



        [Route("/Invoice/Insert")]
        [HttpPost]
        public IActionResult Insert(InvoiceInsertViewModel model)
        {
            //Validation
            #region Validation
            if (model.Order != null && !model.Order.isPre && !model.Payments.Any())
                return BadRequest();


            // A missing order or an order with no items is rejected. Together with the check
            // above, this makes payments required only for orders that are not pre-orders.
            if (model.Order == null || !model.OrderItems.Any())
                return BadRequest();

            #endregion

            // Set by whichever insert branch runs. If either branch throws, BadRequest is returned
            // instead.
            int transactionId = 0;
            try
            {

                //است پره  سفارش
                if (model.Order.isPre)
                {
                    // Pre-orders use their own factory method and InsertPre, separate from the
                    // regular sale path below.
                    var serviceModel = _invoiceModelFactory.PrepareInsertPreInvoiceServiceViewModel(model);

                    transactionId = _invoiceService.InsertPre(serviceModel.transaction, serviceModel.transactionItems, serviceModel.saleProps);
                }
                //!!!سفارش فروش
                else
                {
                    var serviceModel = _invoiceModelFactory.PrepareInsertInvoiceServiceViewModel(model);

                    transactionId = _invoiceService.Insert(serviceModel.transaction, serviceModel.transactionItems, serviceModel.saleProps);
                }
            }
            catch
            {
                return BadRequest();
            }

            return Ok(new
            {
                Id = transactionId
            });
        }


        [Route("/Invoice/PrintInvoice")]
        [HttpGet]
        public IActionResult PrintInvoice(bool isPre, int InvoiceId)
        {

            // Resolves file/invoice.pdf under the web root.
            string filePath = Path.Combine(_hostEnvironment.WebRootPath, "file/invoice.pdf");
            // An inline disposition lets the browser display the PDF instead of downloading it.
            Response.Headers.Add("Content-Disposition", "inline; filename=invoice.pdf");
            return PhysicalFile(filePath, "application/pdf");

        }
        #endregion

        #region Receive
        [Route("/Invoice/Receive")]
        [HttpPost]
        public IActionResult Receive(ReceiveAndRemittanceViewModel model)
        {
            //Validation
            #region Validation
            if (!model.Payments.Any())
                return BadRequest();
            #endregion

            InvoiceServiceViewModel ServiceModel = null;

            try
            {
                // A receipt reuses the invoice pipeline. The factory builds a transaction model
                // from the payments, and any exception during that step becomes BadRequest.
                ServiceModel = _invoiceModelFactory.PrepareRecieveServiceViewModel(model);
            }
            catch
            {
                return BadRequest();
            }


            // Stored through the same Insert used for sale invoices. This call is outside the try,
            // so service errors here are not converted to BadRequest.
            int transactionId = _invoiceService.Insert(ServiceModel.transaction, ServiceModel.transactionItems, ServiceModel.saleProps);



            return Ok(new
            {
                Id = transactionId
            });
        }
        #endregion
    }
}
