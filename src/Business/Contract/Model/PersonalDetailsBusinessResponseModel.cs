/*
 * Extends the shared process response with a first name, last name and birth date. Messages,
 * links, process id and state go to PoiResponseModel, and the three person fields are stored
 * unchecked, so null names are accepted.
 */
using System;
using System.Collections.Generic;
using pribeRel.Business.Contract.Common.Application;
using pribeRel.Business.Contract.Common.Process;

namespace pribeRel.Business.Contract.Model
{
    public class PersonalDetailsBusinessResponseModel : PoiResponseModel
    {
        public string FirstName { get; }

        public string LastName { get; }

        public DateTime BirthDate { get; }

        public PersonalDetailsBusinessResponseModel(string firstName, string lastName, DateTime birthDate,
            IEnumerable<Message> messages, IEnumerable<ResourceLink> links, string processId, ProcessState status) : base(messages, links, processId, status)
        {
            FirstName = firstName;
            LastName = lastName;
            BirthDate = birthDate;
        }
    }
}
