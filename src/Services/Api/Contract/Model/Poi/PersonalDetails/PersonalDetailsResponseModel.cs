namespace pribeRel.Services.Api.Contract.Model.Poi.PersonalDetails
{
    /// <summary>
    /// The personal details the proof-of-identity process holds
    /// </summary>
    public class PersonalDetailsResponseModel : PoiResponseModel
    {
        /// <summary>
        /// The model holds no checks; each value arrives as the API sends it.
        /// </summary>
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public DateModel DateOfBirth { get; set; }
    }
}
