/*
 * Boolean checks: IsTrue and IsFalse, added to the object checks.
 */
namespace Velvotec.Assertions.Constraints
{
    public interface IBooleanConstraint : IObjectConstraint
    {
        void IsTrue();

        void IsFalse();
    }
}
