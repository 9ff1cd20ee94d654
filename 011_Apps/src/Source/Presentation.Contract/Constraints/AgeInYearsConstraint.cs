namespace pribeRel.Presentation.Contract.Constraints
{
    public class AgeInYearsConstraint : DateRangeConstraint
    {
         public new ConstraintType Type { get => ConstraintType.AgeInYears; }
    }
}
