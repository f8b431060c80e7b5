/*
 * Looks up, formats and inserts Person records, using separate repositories for contacts, users
 * and transaction items. The display helpers build name strings from a Person in memory and return
 * an empty string for null; GetCompanyOrNameWTitle reuses GetNameWTitle. Insert saves the person
 * first so its id can be set on each new contact row, and the contacts are saved in a second step.
 */
using VelviMex.Core.Domian;
using VelviMex.Core.Models.Person;
using VelviMex.Data.Repositories;

namespace VelviMex.Services.Persons
{
    public class PersonService : IPersonService
    {
        #region Fields
        private readonly IRepository<Person> _personRepository;
        private readonly IRepository<Contact> _contactRepository;
        private readonly IRepository<User> _userRepository;
        private readonly IRepository<TransactionItem> _transactionItemRepository;
        #endregion Fields

        #region Ctor

        public PersonService(IRepository<Person> personRepository, IRepository<Contact> contactRepository, IRepository<User> userRepository, IRepository<TransactionItem> transactionItemRepository)
        {
            _personRepository = personRepository;
            _contactRepository = contactRepository;
            _userRepository = userRepository;
            _transactionItemRepository = transactionItemRepository;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Any exception during the query is swallowed and returned as null, so callers cannot tell
        /// a failure from an id that does not exist.
        /// </summary>
        public Person Get(int Id)
        {
            try
            {
                return _personRepository.AsQueryable().Where(x=>x.id == Id).FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }
        public List<Person> GetAll()
        {
            return _personRepository.GetAll().ToList();
        }
        public decimal GetBalance(int PersonId)
        {
            // The balance is the sum of this person's transaction item amounts for account id 43
            // only.
            return _transactionItemRepository.AsQueryable().Where(x => x.PersonId == PersonId && x.AccId==43).Select(x=>x.Amount).Sum();
        }
        public string GetCompanyOrName(Person person)
        {
            if (person == null)
                return "";
            // A null company reads as no company.
            if (string.IsNullOrWhiteSpace(person.company))
            {
                // Names are joined with one space and not trimmed, so a null first name with last
                // name "Lee" gives " Lee".
                return person.firstName + " " + person.lastName;
            }
            else
            {
                // Only empty strings count as blank here, not null. With company "Store" and names
                // "Ann" and "Lee", the result is "Store (Ann Lee)". Null names fall through to the
                // parenthesized form.
                if (person.firstName == "" && person.lastName == "")
                    return person.company;
                else
                    return person.company + " (" + person.firstName + " " + person.lastName + ")";
            }
        }
        public string GetCompanyOrNameWTitle(Person person)
        {
            if (person == null)
                return "";
            if (string.IsNullOrWhiteSpace(person.company))
            {
                // The rules match GetCompanyOrName, but the name part comes from GetNameWTitle, so
                // a title appears only when a name is present.
                return GetNameWTitle(person);
            }
            else
            {
                if (person.firstName == "" && person.lastName == "")
                    return person.company;
                else
                    return person.company + " (" + GetNameWTitle(person) + ")";
            }
        }

        public string GetFullName(Person person)
        {
            if (person == null)
                return "";
            // Only the middle name is conditional: it adds its own trailing space when non-empty.
            // For example, "Dr", "Ann", "", "Lee" gives "Dr Ann Lee". An empty title still leaves
            // a leading space.
            return person.title + " " + person.firstName + " " + (person.middleName == "" ? "" : person.middleName + " ") + person.lastName;
        }
        public string GetNameWTitle(Person person)
        {
            if (person == null)
                return "";
            // The names are trimmed before the title is added, so a person with both names blank
            // gets no title. For example, "" and "Lee" trims to "Lee", which then becomes "Mr
            // Lee".
            string res = (person.firstName + " " + person.lastName).Trim();
            if (res.Trim() != "")
                res = person.title + " " + res;
            return res;
        }

        public string GetPermissions(int PersonId)
        {
            // Only the first user linked to the person is read. A person with no user gets an
            // empty permission string.
            var user = _userRepository.AsQueryable().Where(x => x.PersonId == PersonId).FirstOrDefault();
            if (user == null)
                return "";
            return user.perm;
        }
        public int Insert(Person person, List<ContactModel> contacts)
        {
            _personRepository.Insert(person);
            // This save must come before the contacts are built, because each Contact takes
            // person.id as it stands after the save.
            _personRepository.SaveChanges();

            // A null or empty contact list skips the second save entirely.
            if (contacts != null && contacts.Any())
            {
                // Each ContactModel is copied field by field into a new Contact, with id set to 0
                // and personId taken from the saved person.
                _contactRepository.Insert(contacts.Select(
                    x => new Contact()
                    {
                        id = 0,
                        comment = x.comment,
                        contactValue = x.contactValue,
                        personId = person.id,
                        type = x.type
                    }
                    ).ToList());
                _contactRepository.SaveChanges();
            }

            return person.id;
        }

        public bool InUnique(string FirstName, string LastName)
        {
            // Returns true when no stored person has exactly this first and last name. Only the
            // arguments are trimmed, so a stored name with extra spaces does not match.
            return !_personRepository.AsQueryable().Where(x => x.firstName == FirstName.Trim() && x.lastName == LastName.Trim()).Any();
        }

        #region Search
        public List<Person> SearchByName(string name)
        {
            // Matches a substring in either the first or the last name. The input is not trimmed
            // or case-folded here.
            return _personRepository.AsQueryable().Where(x => x.firstName.Contains(name) || x.lastName.Contains(name)).ToList();
        }
        #endregion Search
        #endregion Methods
    }
}
