/*
 * A number constraint that does nothing. Every check returns at once without reading its arguments
 * or comparing anything, so no call through it can fail or throw. Each nested constraint it hands
 * out (Type, HashCodes, Strings) is also a do-nothing implementation, so a chain of calls that
 * starts here stays without effect. One object is created for the whole process and shared through
 * the internal Instance field, because the constructor is private. Handlers passed to Failed are
 * discarded, so no failure is ever reported.
 */
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints.Nullifiers
{
    public class NullNumberConstraint : INumberConstraint
    {
        /// <summary>
        /// Private, so no code outside this class can create another one; every caller uses
        /// Instance.
        /// </summary>
        private NullNumberConstraint()
        {
        }

        /// <summary>
        /// Created once when the class is first used. It is typed as INumberConstraint so it can be
        /// returned wherever a number constraint is expected, as NullPointConstraint does for X, Y
        /// and HashCodes.
        /// </summary>
        internal static readonly INumberConstraint Instance = new NullNumberConstraint();

        /// <summary>
        /// Each check in this class has an empty body: it neither compares nor raises anything,
        /// whatever state the caller expects.
        /// </summary>
        public void IsInteger()
        {
        }

        public void IsNotInteger()
        {
        }

        public void IsNegative()
        {
        }

        public void IsNotNegative()
        {
        }

        public void IsPositive()
        {
        }

        public void IsNotPositive()
        {
        }

        /// <summary>
        /// All eleven Is overloads ignore the expected number. Even a value no real target could
        /// match, such as float.NaN, causes no failure.
        /// </summary>
        public void Is(byte anExpectedNumber)
        {
        }

        public void Is(sbyte anExpectedNumber)
        {
        }

        public void Is(short anExpectedNumber)
        {
        }

        public void Is(int anExpectedNumber)
        {
        }

        public void Is(long anExpectedNumber)
        {
        }

        public void Is(ushort anExpectedNumber)
        {
        }

        public void Is(uint anExpectedNumber)
        {
        }

        public void Is(ulong anExpectedNumber)
        {
        }

        public void Is(float anExpectedNumber)
        {
        }

        public void Is(double anExpectedNumber)
        {
        }

        public void Is(decimal anExpectedNumber)
        {
        }

        /// <summary>
        /// The shortcuts for fixed values and parity take no argument and test nothing, so IsZero
        /// and IsNotZero can both be called on this object without conflict.
        /// </summary>
        public void IsZero()
        {
        }

        public void IsOne()
        {
        }

        public void IsTwo()
        {
        }

        public void IsThree()
        {
        }

        public void IsEven()
        {
        }

        public void IsOdd()
        {
        }

        /// <summary>
        /// The IsNot overloads drop the number they are given, just as the Is overloads do.
        /// </summary>
        public void IsNot(byte anExpectedNumber)
        {
        }

        public void IsNot(sbyte anExpectedNumber)
        {
        }

        public void IsNot(short anExpectedNumber)
        {
        }

        public void IsNot(int anExpectedNumber)
        {
        }

        public void IsNot(long anExpectedNumber)
        {
        }

        public void IsNot(ushort anExpectedNumber)
        {
        }

        public void IsNot(uint anExpectedNumber)
        {
        }

        public void IsNot(ulong anExpectedNumber)
        {
        }

        public void IsNot(float anExpectedNumber)
        {
        }

        public void IsNot(double anExpectedNumber)
        {
        }

        public void IsNot(decimal anExpectedNumber)
        {
        }

        public void IsNotZero()
        {
        }

        public void IsNotOne()
        {
        }

        public void IsNotTwo()
        {
        }

        public void IsNotThree()
        {
        }

        public void IsNotEven()
        {
        }

        public void IsNotOdd()
        {
        }

        /// <summary>
        /// The ordering checks ignore the bound for every numeric type. A bound that no value could
        /// meet, such as IsLessThan(byte.MinValue), still produces no failure.
        /// </summary>
        public void IsGreaterThan(byte aNumber)
        {
        }

        public void IsGreaterThan(sbyte aNumber)
        {
        }

        public void IsGreaterThan(short aNumber)
        {
        }

        public void IsGreaterThan(int aNumber)
        {
        }

        public void IsGreaterThan(long aNumber)
        {
        }

        public void IsGreaterThan(ushort aNumber)
        {
        }

        public void IsGreaterThan(uint aNumber)
        {
        }

        public void IsGreaterThan(ulong aNumber)
        {
        }

        public void IsGreaterThan(float aNumber)
        {
        }

        public void IsGreaterThan(double aNumber)
        {
        }

        public void IsGreaterThan(decimal aNumber)
        {
        }

        /// <summary>
        /// The inclusive ordering overloads are empty in the same way.
        /// </summary>
        public void IsGreaterThanOrEqualTo(byte aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(sbyte aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(short aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(int aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(long aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(ushort aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(uint aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(ulong aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(float aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(double aNumber)
        {
        }

        public void IsGreaterThanOrEqualTo(decimal aNumber)
        {
        }

        public void IsGreaterThanOrEqualToZero()
        {
        }

        public void IsLessThan(byte aNumber)
        {
        }

        public void IsLessThan(sbyte aNumber)
        {
        }

        public void IsLessThan(short aNumber)
        {
        }

        public void IsLessThan(int aNumber)
        {
        }

        public void IsLessThan(long aNumber)
        {
        }

        public void IsLessThan(ushort aNumber)
        {
        }

        public void IsLessThan(uint aNumber)
        {
        }

        public void IsLessThan(ulong aNumber)
        {
        }

        public void IsLessThan(float aNumber)
        {
        }

        public void IsLessThan(double aNumber)
        {
        }

        public void IsLessThan(decimal aNumber)
        {
        }

        public void IsLessThanOrEqualTo(byte aNumber)
        {
        }

        public void IsLessThanOrEqualTo(sbyte aNumber)
        {
        }

        public void IsLessThanOrEqualTo(short aNumber)
        {
        }

        public void IsLessThanOrEqualTo(int aNumber)
        {
        }

        public void IsLessThanOrEqualTo(long aNumber)
        {
        }

        public void IsLessThanOrEqualTo(ushort aNumber)
        {
        }

        public void IsLessThanOrEqualTo(uint aNumber)
        {
        }

        public void IsLessThanOrEqualTo(ulong aNumber)
        {
        }

        public void IsLessThanOrEqualTo(float aNumber)
        {
        }

        public void IsLessThanOrEqualTo(double aNumber)
        {
        }

        public void IsLessThanOrEqualTo(decimal aNumber)
        {
        }

        /// <summary>
        /// No value exists here, so these argument-free bound shortcuts judge nothing, unlike real
        /// judges.
        /// </summary>
        public void IsGreaterThanMinus()
        {
        }

        public void IsGreaterThanZero()
        {
        }

        /// <summary>
        /// The range checks ignore both ends. A reversed pair such as IsInThe(10, 1) neither fails
        /// nor throws, and the question of inclusive ends never comes up.
        /// </summary>
        public void IsInThe(byte aStartNumber, byte anEndNumber)
        {
        }

        public void IsInThe(sbyte aStartNumber, sbyte anEndNumber)
        {
        }

        public void IsInThe(int aStartNumber, int anEndNumber)
        {
        }

        public void IsInThe(long aStartNumber, long anEndNumber)
        {
        }

        public void IsInThe(ushort aStartNumber, ushort anEndNumber)
        {
        }

        public void IsInThe(uint aStartNumber, uint anEndNumber)
        {
        }

        public void IsInThe(ulong aStartNumber, ulong anEndNumber)
        {
        }

        public void IsInThe(float aStartNumber, float anEndNumber)
        {
        }

        public void IsInThe(short aStartNumber, short anEndNumber)
        {
        }

        public void IsInThe(double aStartNumber, double anEndNumber)
        {
        }

        public void IsInThe(decimal aStartNumber, decimal anEndNumber)
        {
        }

        /// <summary>
        /// The negated range checks discard both ends in the same way.
        /// </summary>
        public void IsNotInThe(byte aStartNumber, byte anEndNumber)
        {
        }

        public void IsNotInThe(sbyte aStartNumber, sbyte anEndNumber)
        {
        }

        public void IsNotInThe(int aStartNumber, int anEndNumber)
        {
        }

        public void IsNotInThe(long aStartNumber, long anEndNumber)
        {
        }

        public void IsNotInThe(ushort aStartNumber, ushort anEndNumber)
        {
        }

        public void IsNotInThe(uint aStartNumber, uint anEndNumber)
        {
        }

        public void IsNotInThe(ulong aStartNumber, ulong anEndNumber)
        {
        }

        public void IsNotInThe(float aStartNumber, float anEndNumber)
        {
        }

        public void IsNotInThe(short aStartNumber, short anEndNumber)
        {
        }

        public void IsNotInThe(double aStartNumber, double anEndNumber)
        {
        }

        public void IsNotInThe(decimal aStartNumber, decimal anEndNumber)
        {
        }

        /// <summary>
        /// There is no target to replace: the new number and name are dropped, so later checks on
        /// this object still do nothing.
        /// </summary>
        public void ChangeTarget(short aTargetNumber, string aTargetName)
        {
        }

        public void ChangeTarget(int aTargetNumber, string aTargetName)
        {
        }

        public void ChangeTarget(long aTargetNumber, string aTargetName)
        {
        }

        public void ChangeTarget(float aTargetNumber, string aTargetName)
        {
        }

        public void ChangeTarget(double aTargetNumber, string aTargetName)
        {
        }

        /// <summary>
        /// Returns the shared do-nothing type constraint, so type checks chained from here have no
        /// effect either.
        /// </summary>
        public ITypeConstraint Type
        {
            get { return NullTypeConstraint.Instance; }
        }

        /// <summary>
        /// Returns this same shared Instance, so HashCodes.HashCodes and any deeper chain keep
        /// yielding the one do-nothing object.
        /// </summary>
        public INumberConstraint HashCodes
        {
            get { return Instance; }
        }

        /// <summary>
        /// The inherited object checks are empty as well. IsNull and IsNotNull both return
        /// silently, although no real value could satisfy both.
        /// </summary>
        public void Is(object anExpectedObject)
        {
        }

        public void IsNot(object aProhibitedObject)
        {
        }

        public void IsNull()
        {
        }

        public void IsNotNull()
        {
        }

        public void IsCreated()
        {
        }

        public void InstanceIsCreated()
        {
        }

        public void ReferenceIs(object anExpectedObject)
        {
        }

        public void ReferenceIsNot(object aProhibitedObject)
        {
        }

        /// <summary>
        /// The custom accessors store nothing: adding a handler keeps no reference, removing one
        /// changes nothing, and there is no delegate behind the event that could ever be invoked.
        /// </summary>
        public event System.EventHandler<JudgementFailedEventArgs> Failed
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Hands out the shared do-nothing string constraint, so string checks chained from here
        /// have no effect either.
        /// </summary>
        public IStringConstraint Strings
        {
            get { return NullStringConstraint.Instance; }
        }
    }
}
