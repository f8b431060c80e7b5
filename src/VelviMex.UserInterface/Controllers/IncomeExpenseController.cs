/*
 * Exposes HTTP endpoints for recording income/expense transactions and for managing the accounts
 * that act as income/expense types. Insert checks the payments, the department and the account,
 * asks the factory to turn the request into a transaction plus its items, hands both to the
 * income/expense service and returns the new id. The type endpoints list, create and rename these
 * accounts through the account service. Editing uses the same IsIncomeExpenseAccount check that
 * Insert applies to its target account.
 */
using VelviMex.Core.Domian;
using VelviMex.Services.Accounts;
using VelviMex.Services.Departments;
using VelviMex.Services.IncomeExpense;
using VelviMex.UserInterface.Factories;
using VelviMex.UserInterface.ViewModels.IncomeExpense;
using Microsoft.AspNetCore.Mvc;
using VelviMex.Core.Enums;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class IncomeExpenseController : ControllerBase
    {
        #region Services
        private readonly IAccountService _accountService;
        private readonly IIncomeExpenseFactory _incomeExpenseFactory;
        private readonly IIncomeExpenseService _incomeExpenseService;
        private readonly IDepartmentService _departmentService;
        #endregion

        #region Ctor
        public IncomeExpenseController(IAccountService accountService, IDepartmentService departmentService, IIncomeExpenseFactory incomeExpenseFactory, IIncomeExpenseService incomeExpenseService)
        {
            _accountService = accountService;
            _departmentService = departmentService;
            _incomeExpenseFactory = incomeExpenseFactory;
            _incomeExpenseService = incomeExpenseService;
        }
        #endregion

        #region Utilities
        /// <summary>
        /// An account counts as an income/expense type only when it exists and both DataType equals
        /// EarnedFee and AccAccountType equals IncomeExpense. A null lookup result or a mismatch on
        /// either field yields false, which every caller turns into BadRequest.
        /// </summary>
        private bool IsIncomeExpenseAccount(Account account)
        {
            if (account == null)
                return false;

            if (account.DataType != (int)AccountDataTypes.EarnedFee || account.AccAccountType != (int)AccAccountTypes.IncomeExpense)
                return false;

            return true;
        }
        #endregion

        #region IncomeExpenses
        [Route("/IncomeExpense/Insert")]
        [HttpPost]
        public IActionResult Insert(IncomeExpenseInsertViewModel model)
        {
            #region Validation
            //Payments
            if (!model.Payments.Any())
                return BadRequest();

            //Departments
            var department = _departmentService.Get(model.DepartmentId);
            // A department id the service cannot find rejects the request before any transaction
            // data is built.
            if (department == null)
                return BadRequest();

            //Account
            if (!IsIncomeExpenseAccount(_accountService.Get(model.Account)))
                return BadRequest();
            #endregion




            // Declared outside the try so the model built inside it can be used after the catch.
            IncomeExpenseInsertServiceViewModel serviceModel = null;
            try
            {
                // Any exception while the factory converts the request becomes an empty
                // BadRequest.
                serviceModel = _incomeExpenseFactory.PrepareIncomeExpenseServiceModel(model);
            }
            catch
            {
                return BadRequest();
            }


            // This call sits outside the try, so failures from the service are not converted to
            // BadRequest here. Transaction and items are passed together, and the returned id goes
            // back to the client as Id.
            var transactionId = _incomeExpenseService.Insert(serviceModel.Transaction, serviceModel.TransactionItems);


            return Ok(new { Id = transactionId });
        }
        #endregion

        #region IncomeExpens type

        [Route("/IncomeExpense/GetAllTypes")]
        [HttpGet]
        public IActionResult GetAllTypes()
        {
            var list = _accountService.GetAllIncomeExpense();

            return Ok(list);
        }

        [Route("/IncomeExpense/InsertType")]
        [HttpPost]
        public IActionResult InsertType(IncomeExpenseInsertTypeViewModel model)
        {
            #region Validation
            // Blank or whitespace-only names are rejected. Comment is passed on without any check.
            if (string.IsNullOrWhiteSpace(model.Name))
                return BadRequest();
            #endregion


            _accountService.CreateIncomeExpense(model.Name, model.Comment);


            return Ok();
        }

        [Route("/IncomeExpense/EditType")]
        [HttpPost]
        public IActionResult EditType(IncomeExpenseEditTypeViewModel model)
        {
            #region Validation
            if (string.IsNullOrWhiteSpace(model.Name))
                return BadRequest();

            // Makes sure the id points to an existing income/expense account, so this endpoint
            // cannot rename other kinds of accounts.
            if (!IsIncomeExpenseAccount(_accountService.Get(model.Id)))
                return BadRequest();
            #endregion


            _accountService.EditNameAndComment(model.Id, model.Name, model.Comment);


            return Ok();
        }
        #endregion

    }
}
