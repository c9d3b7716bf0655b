/*
 * Member checks: the object checks plus the member's name as a string check.
 */
namespace Velvotec.Assertions.Constraints
{
    public interface IMemberInfoConstraint : IObjectConstraint
    {
        IStringConstraint Name { get; }
    }
}
