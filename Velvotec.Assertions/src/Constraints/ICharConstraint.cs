/*
 * Checks on a single character: its byte count and code as number checks, plus category checks
 * such as ASCII, letter, space, tab or digit. Unlike most of these constraints, it does not extend
 * the object checks.
 */
namespace Velvotec.Assertions.Constraints
{
    public interface ICharConstraint
    {
        INumberConstraint ByteCount { get; }

        INumberConstraint Code { get; }

        void IsAscii();

        void IsAlphabet();        
        
        void IsSpace();

        void IsOneByte();
        
        void IsTwoByte();

        void IsNumber();


        void IsTab();
        
        void IsNewLine();

        void Is(char anExpectedChar);

        void IsNot(char aProhibitedChar);
    }
}
