/*
 * Contract for reading contacts, either all of them or one person's, as lists by kind or as
 * comma-joined phone and address text.
 */
using VelviMex.Core.Domian;
using System.Collections.Generic;

namespace VelviMex.Services.Contacts
{
    public interface IContactService
    {

       List<Contact> GetAllContacts();
       List<Contact> GetContactsOfPerson(int personId);
       List<Contact> GetPhoneContacts(int personId);
       string GetPhoneAndTelContactsString(int personId);
       List<Contact> GetTelContacts(int personId);
       string GetAddressesString(int personId);
    }
}
