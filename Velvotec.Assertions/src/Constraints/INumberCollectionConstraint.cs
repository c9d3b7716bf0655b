/*
 * Checks applied to every number in a collection: sign checks, comparison against a decimal bound,
 * and shortcuts based on zero, added to the list checks. Because every bound is a decimal, integer
 * and floating-point arguments convert to decimal implicitly.
 */
namespace Velvotec.Assertions.Constraints
{
    public interface INumberCollectionConstraint : IListConstraint
    {
        void IsNegative();

        void IsNotNegative();

        void IsPositive();

        void IsNotPositive();

        void IsNotGreaterThanMinus();

        void IsGreaterThan(decimal aNumber);

        void IsNotGreaterThan(decimal aNumber);

        void IsGreaterThanMinus();

        void IsLessThan(decimal aNumber);
        
        void IsNotLessThan(decimal aNumber);
        
        void IsLessThanZero();
        
        void IsGreaterThanOrEqualToZero();
    }
}
