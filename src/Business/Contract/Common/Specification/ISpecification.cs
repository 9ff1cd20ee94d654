/*
 * A yes-or-no rule over a candidate that can be combined with other rules into new rules.
 */
namespace pribeRel.Business.Contract.Common.Specification
{
    public interface ISpecification<T>
    {
        bool IsSatisfiedBy(T candidate);

        ISpecification<T> And(ISpecification<T> other);

        ISpecification<T> Or(ISpecification<T> other);

        ISpecification<T> AndNot(ISpecification<T> other);
    }
}
