/*
 * Groups a domain Person with the list of contact models sent alongside it.
 */
using System.ComponentModel.DataAnnotations;
using VelviMex.Core.Domian;

namespace VelviMex.UserInterface.ViewModels.Person
{
    public class PersonInsertViewModel
    {
        public VelviMex.Core.Domian.Person person { get; set; }
        public List<Core.Models.Person.ContactModel> contacts { get; set; }
    }
}
