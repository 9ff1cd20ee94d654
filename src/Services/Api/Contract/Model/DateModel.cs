namespace pribeRel.Services.Api.Contract.Model
{
    /// <summary>
    /// A calendar date as the API sends it: day of the month, month and year
    /// </summary>
    public class DateModel
    {
        /// <summary>
        /// This is the day of the month, not a full date. No range is checked here.
        /// </summary>
        public int Date { get; set; }

        public int Month { get; set; }

        public int Year { get; set; }
    }
}
