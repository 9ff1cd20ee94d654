/*
 * Immutable name of an identity: last, first and middle name; note that the constructor takes the
 * last name first.
 */
namespace pribeRel.Business.Contract.Model
{
    public class IdentityModel
    {
        public string LastName { get; }

        public string FirstName { get; }

        public string MiddleName { get; }

        public IdentityModel(string lastName, string firstName, string middleName)
        {
            LastName = lastName;
            FirstName = firstName;
            MiddleName = middleName;
        }
    }
}
