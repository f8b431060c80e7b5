/*
 * Contract for person records: listing, lookup by id, name search, and insertion together with
 * contact models. It also offers helpers that build display text from a person, with or without
 * title or company. Other members return permissions, a check on a first and last name pair, and a
 * balance.
 */
using VelviMex.Core.Domian;
using System;
using System.Collections.Generic;
using VelviMex.Core.Models.Person;

namespace VelviMex.Services.Persons
{
    public interface IPersonService
    {
        List<Person> GetAll();
        Person Get(Int32 Id);
        List<Person> SearchByName(String name);
        int Insert(Person person, List<ContactModel> contacts);
        String GetPermissions(int PersonId);
        string GetCompanyOrName(Person person);
        string GetCompanyOrNameWTitle(Person person);
        string GetNameWTitle(Person person);
        string GetFullName(Person person);
        bool InUnique(String FirstName, String LastName);
        decimal GetBalance(int PersonId);
    }
}
