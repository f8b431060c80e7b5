/*
 * Carries a contact's type, value and comment without any ids.
 */
namespace VelviMex.Core.Models.Person;

public class ContactModel
{
    public int type { get; set; }
    public string contactValue { get; set; }
    public string comment { get; set; }
}
