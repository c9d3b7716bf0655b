namespace Velvotec.Assertions.Constraints
{
    /// <summary>
    /// Number checks with one overload for each built-in numeric type, so no call has to rely on an
    /// implicit conversion. They extend the object checks, so a failure is reported through the
    /// same Failed event; the actual value's type is not fixed by this interface.
    /// </summary>
    public interface INumberConstraint : IObjectConstraint
    {
        void IsInteger();

        void IsNotInteger();

        void IsNegative();

        void IsNotNegative();

        void IsPositive();

        void IsNotPositive();

        /// <summary>
        /// Each numeric type has its own overload so callers pass values without casting, and
        /// implementations keep the caller's type.
        /// The overload picked follows C# overload resolution on the argument's static type.
        /// </summary>
        void Is(byte anExpectedNumber);

        void Is(sbyte anExpectedNumber);

        void Is(short anExpectedNumber);

        void Is(int anExpectedNumber);

        void Is(long anExpectedNumber);

        void Is(ushort anExpectedNumber);

        void Is(uint anExpectedNumber);

        void Is(ulong anExpectedNumber);

        void Is(float anExpectedNumber);

        void Is(double anExpectedNumber);

        void Is(decimal anExpectedNumber);

        /// <summary>
        /// Shorthands for comparing with the fixed values zero to three.
        /// </summary>
        void IsZero();

        void IsOne();

        void IsTwo();

        void IsThree();

        void IsEven();

        void IsOdd();

        /// <summary>
        /// Mirrors the Is overloads one for one, so adding a numeric type means adding it to every
        /// group here.
        /// </summary>
        void IsNot(byte anExpectedNumber);

        void IsNot(sbyte anExpectedNumber);

        void IsNot(short anExpectedNumber);

        void IsNot(int anExpectedNumber);

        void IsNot(long anExpectedNumber);

        void IsNot(ushort anExpectedNumber);

        void IsNot(uint anExpectedNumber);

        void IsNot(ulong anExpectedNumber);

        void IsNot(float anExpectedNumber);

        void IsNot(double anExpectedNumber);

        void IsNot(decimal anExpectedNumber);

        void IsNotZero();

        void IsNotOne();

        void IsNotTwo();

        void IsNotThree();

        void IsNotEven();

        void IsNotOdd();

        /// <summary>
        /// Comparison groups repeat the same eleven numeric types in the same order as Is and IsNot.
        /// </summary>
        void IsGreaterThan(byte aNumber);

        void IsGreaterThan(sbyte aNumber);

        void IsGreaterThan(short aNumber);

        void IsGreaterThan(int aNumber);

        void IsGreaterThan(long aNumber);

        void IsGreaterThan(ushort aNumber);

        void IsGreaterThan(uint aNumber);

        void IsGreaterThan(ulong aNumber);

        void IsGreaterThan(float aNumber);

        void IsGreaterThan(double aNumber);

        void IsGreaterThan(decimal aNumber);

        void IsGreaterThanOrEqualTo(byte aNumber);

        void IsGreaterThanOrEqualTo(sbyte aNumber);

        void IsGreaterThanOrEqualTo(short aNumber);

        void IsGreaterThanOrEqualTo(int aNumber);

        void IsGreaterThanOrEqualTo(long aNumber);

        void IsGreaterThanOrEqualTo(ushort aNumber);

        void IsGreaterThanOrEqualTo(uint aNumber);

        void IsGreaterThanOrEqualTo(ulong aNumber);

        void IsGreaterThanOrEqualTo(float aNumber);

        void IsGreaterThanOrEqualTo(double aNumber);

        void IsGreaterThanOrEqualTo(decimal aNumber);

        /// <summary>
        /// Names the inclusive zero bound directly; it is a separate member from
        /// IsGreaterThanOrEqualTo(0).
        /// </summary>
        void IsGreaterThanOrEqualToZero();

        void IsLessThan(byte aNumber);

        void IsLessThan(sbyte aNumber);

        void IsLessThan(short aNumber);

        void IsLessThan(int aNumber);

        void IsLessThan(long aNumber);

        void IsLessThan(ushort aNumber);

        void IsLessThan(uint aNumber);

        void IsLessThan(ulong aNumber);

        void IsLessThan(float aNumber);

        void IsLessThan(double aNumber);

        void IsLessThan(decimal aNumber);

        void IsLessThanOrEqualTo(byte aNumber);

        void IsLessThanOrEqualTo(sbyte aNumber);

        void IsLessThanOrEqualTo(short aNumber);

        void IsLessThanOrEqualTo(int aNumber);

        void IsLessThanOrEqualTo(long aNumber);

        void IsLessThanOrEqualTo(ushort aNumber);

        void IsLessThanOrEqualTo(uint aNumber);

        void IsLessThanOrEqualTo(ulong aNumber);

        void IsLessThanOrEqualTo(float aNumber);

        void IsLessThanOrEqualTo(double aNumber);

        void IsLessThanOrEqualTo(decimal aNumber);

        /// <summary>
        /// Judges report that a zero passes this check.
        /// Named shortcuts that take no argument; the bound each one uses is not given by this
        /// interface.
        /// </summary>
        void IsGreaterThanMinus();

        void IsGreaterThanZero();

        /// <summary>
        /// A start and an end bound the range; implementations decide how a reversed pair is
        /// handled.
        /// Whether the ends are inclusive is not stated here.
        /// </summary>
        void IsInThe(byte aStartNumber, byte anEndNumber);

        void IsInThe(sbyte aStartNumber, sbyte anEndNumber);

        void IsInThe(int aStartNumber, int anEndNumber);

        void IsInThe(long aStartNumber, long anEndNumber);

        void IsInThe(ushort aStartNumber, ushort anEndNumber);

        void IsInThe(uint aStartNumber, uint anEndNumber);

        void IsInThe(ulong aStartNumber, ulong anEndNumber);

        void IsInThe(float aStartNumber, float anEndNumber);

        void IsInThe(short aStartNumber, short anEndNumber);

        void IsInThe(double aStartNumber, double anEndNumber);

        void IsInThe(decimal aStartNumber, decimal anEndNumber);

        /// <summary>
        /// Mirror of IsInThe; keep both groups with the same set of types.
        /// </summary>
        void IsNotInThe(byte aStartNumber, byte anEndNumber);

        void IsNotInThe(sbyte aStartNumber, sbyte anEndNumber);

        void IsNotInThe(int aStartNumber, int anEndNumber);

        void IsNotInThe(long aStartNumber, long anEndNumber);

        void IsNotInThe(ushort aStartNumber, ushort anEndNumber);

        void IsNotInThe(uint aStartNumber, uint anEndNumber);

        void IsNotInThe(ulong aStartNumber, ulong anEndNumber);

        void IsNotInThe(float aStartNumber, float anEndNumber);

        void IsNotInThe(short aStartNumber, short anEndNumber);

        void IsNotInThe(double aStartNumber, double anEndNumber);

        void IsNotInThe(decimal aStartNumber, decimal anEndNumber);


        /// <summary>
        /// Retargets the constraint to a new value and name, for short, int, long, float and double
        /// only.
        /// </summary>
        void ChangeTarget(short aTargetNumber, string aTargetName);

        void ChangeTarget(int aTargetNumber, string aTargetName);

        void ChangeTarget(long aTargetNumber, string aTargetName);

        void ChangeTarget(float aTargetNumber, string aTargetName);

        void ChangeTarget(double aTargetNumber, string aTargetName);
    }
}
