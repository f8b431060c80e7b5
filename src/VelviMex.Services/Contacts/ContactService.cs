/*
 * Reads contact entries, optionally for one person, filtered by the numeric type codes in
 * ContactType. Some results are joined into comma-separated text. Each query compares the stored
 * int type against chosen enum members. The two string methods build ", value" pieces and then
 * strip the first comma and surrounding spaces.
 */
using VelviMex.Core.Domian;
using VelviMex.Data.Repositories;
using System;
using System.Collections.Generic;
using System.Linq;

namespace VelviMex.Services.Contacts
{
    /// <summary>
    /// The tens digit gives the kind and the last digit the place, 1 for home and 2 for work:
    /// TelHome 11, TelWork 12. These values are matched against stored ints, so changing one breaks
    /// matching on existing rows.
    /// </summary>
    public enum ContactType
    {
        none = 0,
        TelHome = 11,
        FaxHome = 21,
        CellHome = 31,
        PagerHome = 41,
        EMailHome = 51,
        WebHome = 61,
        AddressHome = 71,
        IMHome = 81,
        TelWork = 12,
        FaxWork = 22,
        CellWork = 32,
        PagerWork = 42,
        EMailWork = 52,
        WebWork = 62,
        AddressWork = 72,
        IMWork = 82,
        AccountNo = 92,
        CardNo = 102,
        ShebaNo = 112,
    }

    public class ContactService : IContactService
    {
        private readonly IRepository<Contact> _contactRepository;

        public ContactService(IRepository<Contact> contactRepository)
        {
            this._contactRepository = contactRepository;
        }

        public List<Contact> GetAllContacts()
        {
            // Covers every person but only cell, address and telephone entries. Fax, pager, email,
            // web, IM and account or card numbers are left out.
            return (from x in _contactRepository.AsQueryable() where x.type == (int)ContactType.CellHome || x.type == (int)ContactType.CellWork || x.type == (int)ContactType.AddressHome || x.type == (int)ContactType.AddressWork || x.type == (int)ContactType.TelHome || x.type == (int)ContactType.TelWork select x).ToList();
        }

        public List<Contact> GetPhoneContacts(int personId)
        {
            // Casting the stored int to ContactType compares the same values as comparing ints.
            return (from x in _contactRepository.AsQueryable() where x.personId == personId && ((ContactType)x.type == ContactType.CellHome || (ContactType)x.type == ContactType.CellWork) select x).ToList();
        }

        public string GetPhoneAndTelContactsString(int personId)
        {
            var contacts = (from x in _contactRepository.AsQueryable() where x.personId == personId && ((ContactType)x.type == ContactType.CellHome || (ContactType)x.type == ContactType.CellWork || (ContactType)x.type == ContactType.TelHome || (ContactType)x.type == ContactType.TelWork) select x).ToList();
            string stringToReturn = "";
            // Example: values "111" and "222" build ", 111, 222", and the return line turns that
            // into "111, 222".
            if (contacts != null && contacts.Any())
                foreach (var contact in contacts)
                    stringToReturn += ", " + contact.contactValue;


            // With no contacts the string is set to "," so Substring(1) yields "" instead of
            // throwing on an empty string.
            if (stringToReturn == "")
                stringToReturn = ",";
            return (stringToReturn.Substring(1)).Trim();
        }

        public List<Contact> GetTelContacts(int personId)
        {
            return (from x in _contactRepository.AsQueryable() where x.personId == personId && ((ContactType)x.type == ContactType.TelHome || (ContactType)x.type == ContactType.TelWork) select x).ToList();
        }

        public string GetAddressesString(int personId)
        {
            // Same joining as the phone string, but over home and work addresses only.
            var contacts = (from x in _contactRepository.AsQueryable() where x.personId == personId && ((ContactType)x.type == ContactType.AddressHome || (ContactType)x.type == ContactType.AddressWork) select x).ToList();
            string stringToReturn = "";
            if (contacts != null && contacts.Any())
                foreach (var contact in contacts)
                    stringToReturn += ", " + contact.contactValue;

            // Same guard as above, so a person with no addresses gets "".
            if (stringToReturn == "")
                stringToReturn = ",";
            return (stringToReturn.Substring(1)).Trim();
        }

        public List<Contact> GetContactsOfPerson(int personId)
        {
            // Returns every contact type for the person, unfiltered.
            return (from x in _contactRepository.AsQueryable() where x.personId == personId select x).ToList();
        }
    }
}
