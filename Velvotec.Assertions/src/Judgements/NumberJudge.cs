/*
 * Judges a number by converting it once to decimal at construction and comparing that decimal in
 * every check. Each check returns true on success. On failure it calls OnFailedInfoChanged from
 * the ObjectJudge base with a text describing what was expected, then returns false. The per-type
 * overloads only cast their argument to decimal and forward to the decimal version. Properties
 * such as IsZero, IsNegative or IsGreaterThanZero are built on Is, IsNot and the comparison
 * methods. A judge for which IsNull is true fails every check.
 */
namespace Velvotec.Assertions.Judgements
{
    using System.Globalization;
    using Velvotec.Assertions.Core;


    public class NumberJudge : ObjectJudge
    {
        /// <summary>
        /// Every comparison runs on this value. It keeps the default of 0 when the name-only
        /// constructor is used, which is why each check also tests IsNull.
        /// </summary>
        readonly decimal _targetNumber;

        #region Constructors
        public NumberJudge(byte aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(sbyte aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(short aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(int aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(long aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(ushort aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(uint aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(ulong aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(float aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(double aTargetNumber) : this(aTargetNumber, string.Empty) {}
        public NumberJudge(decimal aTargetNumber) : this(aTargetNumber, string.Empty) {}
        /// <summary>
        /// Each typed constructor hands the original value to the base and stores its decimal
        /// conversion here for the comparisons.
        /// </summary>
        public NumberJudge(byte aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(sbyte aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(short aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(int aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(long aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(ushort aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(uint aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(ulong aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        /// <summary>
        /// Converting float to decimal keeps at most 7 significant digits, and double at most 15,
        /// so 0.1f becomes exactly 0.1. NaN, infinities and values outside decimal's range throw
        /// OverflowException here.
        /// </summary>
        public NumberJudge(float aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(double aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = (decimal) aTargetNumber;
        }

        public NumberJudge(decimal aTargetNumber, string aTargetName) : base(aTargetNumber, aTargetName)
        {
            _targetNumber = aTargetNumber;
        }

        /// <summary>
        /// Passes null to the base as the target and leaves _targetNumber at 0.
        /// </summary>
        internal NumberJudge(string aTargetName) : base(null, aTargetName) {}
        #endregion
        
        #region Is
        public bool IsNegative
        {
            get
            {
                // Negative means strictly below 0, so 0 fails. When the target is not null, a
                // failing IsLessThan(0) has already called OnFailedInfoChanged with its own text
                // before this call passes "negative".
                if (IsNull || IsLessThan(0) == false)
                {
                    OnFailedInfoChanged("negative");
                    return false;
                }
                return true;
            }
        }

        public bool IsNotNegative
        {
            get
            {
                // Not negative means >= 0, so 0 passes here while it fails IsPositive.
                if (IsNull || IsGreaterThanOrEqualTo(0) == false)
                {
                    OnFailedInfoChanged("not negative");
                    return false;
                }
                return true;
            }
        }


        public bool IsPositive
        {
            get
            {
                // This is strictly greater than 0: 0.5 passes and 0 fails.
                if (IsNull || IsGreaterThan(0) == false)
                {
                    OnFailedInfoChanged("positive");
                    return false;
                }
                return true;
            }
        }

        public bool IsNotPositive
        {
            get
            {
                // Not positive means <= 0, so 0 and -3 pass and 0.01 fails.
                if (IsNull | IsLessThanOrEqualTo(0) == false)
                {
                    OnFailedInfoChanged("not positive");
                    return false;
                }
                return true;
            }
        }


        
        public bool IsInteger
        {
            get
            {
                // A fraction smaller than the fourteenth decimal place rounds away, so
                // 1.000000000000001 counts as an integer. The format uses the invariant
                // culture, so the decimal separator is always a period.
                if (IsNull || TargetNumber.ToString("#.##############", CultureInfo.InvariantCulture).Contains("."))
                {
                    // For example, 2.5 formats as "2.5" and fails, while 3 and -3 pass. 0 formats
                    // as an empty text, which has no period, so it passes too.
                    OnFailedInfoChanged("integer");
                    return false;
                }
                return true;
            }
        }

        public bool IsNotInteger
        {
            get
            {
                // Fails for a null target or any value IsInteger accepts. A non-integer reaches
                // the success path only after IsInteger has called OnFailedInfoChanged with
                // "integer".
                if (IsNull || IsInteger)
                {
                    OnFailedInfoChanged("not integer");
                    return false;
                }
                return true;
            }
        }

   

        /// <summary>
        /// Each shortcut is Is with the given int. IsZero passes for 0.0m, because decimal
        /// comparison ignores trailing zeros.
        /// </summary>
        public bool IsZero { get { return Is(0); } }

        public bool IsOne { get { return Is(1); } }

        public bool IsTwo { get { return Is(2); } }

        public bool IsThree { get { return Is(3); } }

        
        public bool IsEven
        { 
            get
            {
                // IsNull is tested first, so MathUtility.IsEvenNumber is not called for a null
                // target.
                if (IsNull || MathUtility.IsEvenNumber(TargetNumber) == false)
                {
                    OnFailedInfoChanged("even number");
                    return false;
                }
                return true;
            } 
        }   
        
        public bool IsOdd
        {
            get
            {
                if (IsNull || MathUtility.IsOddNumber(TargetNumber) == false)
                {
                    OnFailedInfoChanged("odd number");
                    return false;
                }
                return true;
            }
        }


        
        /// <summary>
        /// These negated shortcuts are built on IsNot, which fails for null just as Is does. For a
        /// null target, IsZero and IsNotZero both return false.
        /// </summary>
        public bool IsNotZero { get { return IsNot(0); } }

        public bool IsNotOne { get { return IsNot(1); } }

        public bool IsNotTwo { get { return IsNot(2); } }

        public bool IsNotThree { get { return IsNot(3); } }

        
        public bool IsNotEven
        {
            get
            {
                // Passes whenever MathUtility.IsEvenNumber returns false; IsOddNumber is not
                // consulted.
                if (IsNull || MathUtility.IsEvenNumber(TargetNumber))
                {
                    OnFailedInfoChanged("not even number");
                    return false;
                }
                return true;
            }
        }

        public bool IsNotOdd
        { 
            get
            {
                // Passes whenever MathUtility.IsOddNumber returns false; IsEvenNumber is not
                // consulted.
                if (IsNull || MathUtility.IsOddNumber(TargetNumber))
                {
                    OnFailedInfoChanged("not odd number");
                    return false;
                }
                return true;
            } 
        }
        #endregion
        #region IsGreater/LessThan...
        /// <summary>
        /// This is &gt;= 0, so 0 passes and -1 fails. IsGreaterThanOrEqualToZero is the same check,
        /// and IsGreaterThanZero is the strict one.
        /// </summary>
        public bool IsGreaterThanMinus { get { return IsGreaterThanOrEqualTo(0); } }
        public bool IsGreaterThanZero { get { return IsGreaterThan(0); } }
        public bool IsGreaterThanOrEqualToZero { get { return IsGreaterThanMinus; } }

        /// <summary>
        /// Exposes the decimal form of the target to subclasses. For a judge built without a number
        /// it is 0, not absent.
        /// </summary>
        protected decimal TargetNumber { get { return _targetNumber; } }
                
        /// <summary>
        /// Every integer type fits in decimal exactly, including ulong.MaxValue, so these casts
        /// lose nothing. Only the float and double overloads can round or throw.
        /// </summary>
        public bool Is(byte anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(sbyte anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(short anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(int anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(long anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(ushort anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(uint anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(ulong anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        /// <summary>
        /// float and double arguments go through the same decimal conversion as the constructors.
        /// So Is(0.1f) on a judge built from 0.1f compares 0.1 with 0.1 and passes.
        /// </summary>
        public bool Is(float anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(double anExpectedNumber) { return Is((decimal) anExpectedNumber); }
        public bool Is(decimal anExpectedNumber)
        {
            // Decimal equality is by value, so 2.50m and 2.5m are equal. The failure text is the
            // expected number passed through CreateExpectedMessage.
            if (IsNull || TargetNumber != anExpectedNumber)
            {
                OnFailedInfoChanged(CreateExpectedMessage(anExpectedNumber));
                return false;
            }
            return true;
        }

        


        public bool IsNot(byte anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(sbyte anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(short anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(int anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(long anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(ushort anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(uint anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(ulong anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(float anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(double anExpectedNumber) { return IsNot((decimal) anExpectedNumber); }
        public bool IsNot(decimal anExpectedNumber)
        {
            // Fails on a null target or an exact match. The failure text is "not " followed by the
            // expected-number text.
            if (IsNull || TargetNumber == anExpectedNumber)
            {
                OnFailedInfoChanged("not " + CreateExpectedMessage(anExpectedNumber));
                return false;
            }
            return true;
        }

        public bool IsGreaterThan(byte aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(sbyte aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(short aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(int aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(long aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(ushort aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(uint aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(ulong aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(float aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(double aNumber) { return IsGreaterThan((decimal)aNumber); }
        public bool IsGreaterThan(decimal aNumber)
        {
            // The test is aNumber >= TargetNumber, so with target 5, IsGreaterThan(5) fails and
            // IsGreaterThan(4) passes.
            if (IsNull || aNumber >= TargetNumber)
            {
                OnFailedInfoChanged("greater than " + CreateExpectedMessage(aNumber));
                return false;
            }
            return true;
        }


        public bool IsGreaterThanOrEqualTo(byte aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(sbyte aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(short aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(int aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(long aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(ushort aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(uint aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(ulong aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(float aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(double aNumber) { return IsGreaterThanOrEqualTo((decimal)aNumber); }
        public bool IsGreaterThanOrEqualTo(decimal aNumber)
        {
            // Equal values pass: target 5 passes IsGreaterThanOrEqualTo(5) and fails for 6.
            if (IsNull || aNumber > TargetNumber)
            {
                OnFailedInfoChanged("greater than or equal to " + CreateExpectedMessage(aNumber));
                return false;
            }
            return true;
        }



        public bool IsLessThan(byte aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(sbyte aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(short aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(int aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(long aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(ushort aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(uint aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(ulong aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(float aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(double aNumber) { return IsLessThan((decimal)aNumber); }
        public bool IsLessThan(decimal aNumber)
        {
            // This is strict: target 5 fails IsLessThan(5) and passes IsLessThan(6).
            if (IsNull || TargetNumber >= aNumber)
            {
                OnFailedInfoChanged("less than " + CreateExpectedMessage(aNumber));
                return false;
            }
            return true;
        }

        public bool IsLessThanOrEqualTo(byte aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(sbyte aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(short aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(int aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(long aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(ushort aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(uint aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(ulong aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(float aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(double aNumber) { return IsLessThanOrEqualTo((decimal)aNumber); }
        public bool IsLessThanOrEqualTo(decimal aNumber)
        {
            // Target 5 passes IsLessThanOrEqualTo(5) and fails for 4.
            if (IsNull || TargetNumber > aNumber)
            {
                OnFailedInfoChanged("less than or equal to " + CreateExpectedMessage(aNumber));
                return false;
            }
            return true;
        }
        #endregion
        
        #region IsIn/NotIn...
        public bool IsInThe(byte aStartNumber, byte anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(sbyte aStartNumber, sbyte anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(int aStartNumber, int anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(long aStartNumber, long anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(ushort aStartNumber, ushort anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(uint aStartNumber, uint anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(ulong aStartNumber, ulong anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(float aStartNumber, float anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(short aStartNumber, short anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsInThe(double aStartNumber, double anEndNumber) { return IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        /// <summary>
        /// Only this decimal overload holds the logic; the others cast both bounds and forward
        /// here.
        /// </summary>
        public bool IsInThe(decimal aStartNumber, decimal anEndNumber)
        { 
            // The bounds may come in either order. IsInThe(10, 1) is swapped to 1..10 before
            // checking, so target 5 passes. Both ends are inclusive, so targets 1 and 10 also
            // pass.
            if (anEndNumber < aStartNumber)
            {
                decimal l = anEndNumber;
                anEndNumber = aStartNumber;
                aStartNumber = l;
            }
            if (IsNull || TargetNumber < aStartNumber || anEndNumber < TargetNumber)
            {
                // The failure text uses the bounds after swapping, so the lower bound comes first.
                OnFailedInfoChanged("in the " + CreateExpectedMessage(aStartNumber) + " to " + CreateExpectedMessage(anEndNumber));
                return false;
            }
            return true;
        }


        public bool IsNotInThe(byte aStartNumber, byte anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(sbyte aStartNumber, sbyte anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(short aStartNumber, short anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(int aStartNumber, int anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(long aStartNumber, long anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(ushort aStartNumber, ushort anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(uint aStartNumber, uint anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(ulong aStartNumber, ulong anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(float aStartNumber, float anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(double aStartNumber, double anEndNumber) { return IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public bool IsNotInThe(decimal aStartNumber, decimal anEndNumber)
        {
            // Defined as the negation of IsInThe, so the bounds may be given in either order and
            // both ends count as inside: target 10 fails IsNotInThe(1, 10). The failure text shows
            // the bounds as given, not swapped.
            if (IsNull || IsInThe(aStartNumber, anEndNumber))
            {
                OnFailedInfoChanged("not in the " + CreateExpectedMessage(aStartNumber) + " to " + CreateExpectedMessage(anEndNumber));
                return false;
            }
            return true;
        }
        #endregion
    }
}
