/*
 * Handles person records and their contacts over HTTP: fetching one person or their balance,
 * listing all persons, searching by name, listing contacts, and inserting a new person together
 * with contacts. The read endpoints return service results directly through Ok without any checks.
 * Insert runs model-state, null and name-uniqueness checks, in that order, before calling the
 * person service, which returns the new id.
 */
using VelviMex.Services.Contacts;
using VelviMex.Services.Persons;
using VelviMex.UserInterface.ViewModels.Person;
using Microsoft.AspNetCore.Mvc;

namespace VelviMex.UserInterface.Controllers
{
    [ApiController]
    public class PersonController : ControllerBase
    {
        #region Services
        private readonly IPersonService _personService;
        private readonly IContactService _contactService;
        #endregion

        #region Ctor
        public PersonController(IPersonService personService, IContactService contactService)
        {
            _personService = personService;
            _contactService = contactService;
        }
        #endregion


        #region Person
        [Route("/Person/Get")]
        [HttpGet]
        public IActionResult Get(int Id)
        {
            var person = _personService.Get(Id);

            return Ok(person);
        }

        [Route("/Person/Balance")]
        [HttpGet]
        public IActionResult Balance(int Id)
        {
            // The balance comes entirely from the person service. The id is not validated here.
            var balance = _personService.GetBalance(Id);

            return Ok(balance);
        }

        [Route("/Person/GetAll")]
        [HttpGet]
        public IActionResult GetAll()
        {
            var personList = _personService.GetAll();

            return Ok(personList);
        }

        [Route("/Person/Insert")]
        [HttpPost]
        public IActionResult Insert(PersonInsertViewModel model)
        {
            #region validations
            // Fails when model binding or validation of the view model reported errors.
            if (!ModelState.IsValid)
                return BadRequest();

            // Checked before the uniqueness test, which reads firstName and lastName from
            // model.person.
            if (model.person == null)
                return BadRequest();

            // Uniqueness is judged on first and last name together. A duplicate returns BadRequest
            // carrying a message text, unlike the other checks, which return an empty body.
            if (!_personService.InUnique(model.person.firstName, model.person.lastName))
                return BadRequest("شخص تکراری می باشد");

            #endregion


            // The person and their contacts go to the service in one call, and the new person's id
            // is returned to the client as Id.
            int personId = _personService.Insert(model.person, model.contacts);


            return Ok(new
            {
                Id = personId
            });
        }

        [Route("/Person/SearchByName")]
        [HttpGet]
        public IActionResult SearchByName(string name)
        {
            // The name is passed on as received, with no check for null or empty input.
            var persons = _personService.SearchByName(name);
            return Ok(persons);
        }
        #endregion

        #region Contact

        [Route("/Person/GetAllContacts")]
        [HttpGet]
        public IActionResult GetAllContacts()
        {
            var contacts = _contactService.GetAllContacts();

            return Ok(contacts);
        }

        #endregion
    }
}
