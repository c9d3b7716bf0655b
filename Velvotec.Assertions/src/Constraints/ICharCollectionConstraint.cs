/*
 * Checks on a sequence of characters: the list checks plus checks on number, number-or-period and
 * ASCII content.
 */
namespace Velvotec.Assertions.Constraints
{
    public interface ICharCollectionConstraint : IListConstraint
    {
        void IsNumber();

        void IsNumberOrPeriod();

        void IsAscii();
    }
}
