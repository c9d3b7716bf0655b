/*
 * Array checks: the list and object checks, plus the array's Rank as a number check.
 */
namespace Velvotec.Assertions.Constraints
{
    public interface IArrayConstraint : IListConstraint, IObjectConstraint
    {
        INumberConstraint Rank { get; }
    }
}
