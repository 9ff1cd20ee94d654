/*
 * Immutable personal details a person enters: first name, last name and birth date, each stored
 * exactly as passed to the constructor.
 */
using System;

namespace pribeRel.Business.Contract.Model
{
    public class CapturePersonalDetailsModel
    {
        public string FirstName { get; }

        public string LastName { get; }

        public DateTime BirthDate { get; }

        public CapturePersonalDetailsModel(string firstName, string lastName, DateTime birthDate)
        {
            FirstName = firstName;
            LastName = lastName;
            BirthDate = birthDate;
        }
    }
}
