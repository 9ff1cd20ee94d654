/*
 * Subclasses implement only IsSatisfiedBy. And, Or and AndNot each return a new nested
 * specification that holds both operands, so combining never changes either operand. A chain of
 * calls builds a tree that is evaluated again on every IsSatisfiedBy call.
 */
namespace pribeRel.Business.Contract.Common.Specification
{
    /// <summary>
    /// A rule over a candidate that combines with other rules: <c>a.And(b)</c>, <c>a.Or(b)</c>, <c>a.AndNot(b)</c>.
    /// </summary>
    public abstract class Specification<T> : ISpecification<T>
    {
        public abstract bool IsSatisfiedBy(T candidate);

        /// <summary>
        /// Nesting follows the call chain, so a.And(b).Or(c) evaluates as (a and b) or c.
        /// </summary>
        public ISpecification<T> And(ISpecification<T> other)
        {
            return new AndSpecification(this, other);
        }

        public ISpecification<T> Or(ISpecification<T> other)
        {
            return new OrSpecification(this, other);
        }

        public ISpecification<T> AndNot(ISpecification<T> other)
        {
            return new AndNotSpecification(this, other);
        }

        /// <summary>
        /// Short-circuits: the right rule is not evaluated when the left one fails.
        /// </summary>
        private sealed class AndSpecification : Specification<T>
        {
            private readonly ISpecification<T> _left;
            private readonly ISpecification<T> _right;

            public AndSpecification(ISpecification<T> left, ISpecification<T> right)
            {
                _left = left;
                _right = right;
            }

            public override bool IsSatisfiedBy(T candidate)
            {
                return _left.IsSatisfiedBy(candidate) && _right.IsSatisfiedBy(candidate);
            }
        }

        /// <summary>
        /// Short-circuits the other way: the right rule runs only when the left one is false.
        /// </summary>
        private sealed class OrSpecification : Specification<T>
        {
            private readonly ISpecification<T> _left;
            private readonly ISpecification<T> _right;

            public OrSpecification(ISpecification<T> left, ISpecification<T> right)
            {
                _left = left;
                _right = right;
            }

            public override bool IsSatisfiedBy(T candidate)
            {
                return _left.IsSatisfiedBy(candidate) || _right.IsSatisfiedBy(candidate);
            }
        }

        private sealed class AndNotSpecification : Specification<T>
        {
            private readonly ISpecification<T> _left;
            private readonly ISpecification<T> _right;

            public AndNotSpecification(ISpecification<T> left, ISpecification<T> right)
            {
                _left = left;
                _right = right;
            }

            /// <summary>
            /// True only when the left rule holds and the right does not. For example, left true
            /// and right false gives true, while both true gives false. The right rule is skipped
            /// when the left one fails.
            /// </summary>
            public override bool IsSatisfiedBy(T candidate)
            {
                return _left.IsSatisfiedBy(candidate) && !_right.IsSatisfiedBy(candidate);
            }
        }
    }
}
