/*
 * Accepts a date of birth only when it falls in a window that starts at today minus maxAgeYears
 * and ends at today minus minAgeYears, both computed from ServerDateTime.Today.
 */
using pribeRel.Services.Date;

namespace pribeRel.Presentation.Contract.Constraints
{
    public class AgeInYearsConstraint : DateRangeConstraint
    {
         public new ConstraintType Type { get => ConstraintType.AgeInYears; }

         public AgeInYearsConstraint(int minAgeYears, int maxAgeYears, string errorMsg = "This field is invalid")
             : base(DateFormat.DateOfBirth, () => ServerDateTime.Today.AddYears(-maxAgeYears), () => ServerDateTime.Today.AddYears(-minAgeYears), errorMsg, errorMsg)
         {
         }
    }
}
