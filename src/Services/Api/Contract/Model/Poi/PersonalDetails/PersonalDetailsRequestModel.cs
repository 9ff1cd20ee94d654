namespace pribeRel.Services.Api.Contract.Model.Poi.PersonalDetails
{
    /// <summary>
    /// The personal details submitted to the proof-of-identity process
    /// </summary>
    public class PersonalDetailsRequestModel : ApiRequestModel
    {
        /// <summary>
        /// The model holds no checks; each value is sent as it is set.
        /// </summary>
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateModel DateOfBirth { get; set; }
    }
}
