/*
 * Asserts facts about one target number by asking a NumberJudge built from that number and its
 * name, and calling the inherited OnFailed whenever the judge answers false; a passing check
 * returns silently. Most overloads for byte through double cast the argument to decimal and
 * forward to one decimal method, so that method is the single place where the family's check is
 * made. IsLessThan and IsLessThanOrEqualTo instead pass each argument in its own type to the
 * judge. The same judge is held both here and in the base, and ChangeTarget replaces it in both
 * places.
 */
namespace Velvotec.Assertions.Constraints {
    using Judgements;

    public class NumberConstraint : ObjectConstraint, INumberConstraint {

        /// <summary>
        /// This is the same judge object the base receives, held under its number type so the
        /// numeric checks below can reach it. ChangeTarget keeps it and the base's ObjectJudge
        /// pointing at one judge.
        /// </summary>
        private NumberJudge _numberJudge;

        /// <summary>
        /// Each typed constructor builds a judge from the number and name and chains to the
        /// internal constructor; which NumberJudge constructor takes each type is decided by
        /// NumberJudge.
        /// </summary>
        public NumberConstraint(byte  aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(sbyte aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(short aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(int   aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(long  aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(ushort aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(uint   aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(ulong  aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(float  aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(double  aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }
        public NumberConstraint(decimal aTargetNumber, string aTargetName) : this(new NumberJudge(aTargetNumber, aTargetName)) { }

        /// <summary>
        /// The base constructor runs with aJudge before this body does, so the argument check here
        /// only happens after the base has already been handed the judge.
        /// </summary>
        internal NumberConstraint(NumberJudge aJudge) : base(aJudge) {
            //---------------------------------------------------------------------------------------------
            // require
            Expects
                .ForArgument.That(aJudge, "aJudge")
                .InstanceIsCreated();
            //---------------------------------------------------------------------------------------------

            _numberJudge = aJudge;
        }

        private NumberJudge NumberJudge { get { return _numberJudge; } }
        
        /// <summary>
        /// Each narrow overload widens to decimal and forwards to Is(decimal); the integer types
        /// convert exactly, so Is((byte)7) checks against 7m. Because Is(decimal) is virtual,
        /// overriding it changes every overload that forwards to it.
        /// </summary>
        public void Is(byte anExpectedNumber)  { Is((decimal)anExpectedNumber); }
        public void Is(sbyte anExpectedNumber) { Is((decimal)anExpectedNumber); }
        public void Is(short anExpectedNumber) { Is((decimal)anExpectedNumber); }
        public virtual void Is(int anExpectedNumber) { Is((decimal)anExpectedNumber); }
        public virtual void Is(long anExpectedNumber) { Is((decimal)anExpectedNumber); }
        public virtual void Is(ushort  anExpectedNumber) { Is((decimal)anExpectedNumber); }
        public virtual void Is(uint anExpectedNumber)    { Is((decimal)anExpectedNumber); }
        public virtual void Is(ulong  anExpectedNumber)  { Is((decimal)anExpectedNumber); }
        /// <summary>
        /// Float and double casts are explicit conversions: NaN, infinities and values beyond
        /// decimal's range throw OverflowException before the judge is asked, and a float keeps at
        /// most 7 significant digits, so Is(0.1f) compares with 0.1m.
        /// </summary>
        public virtual void Is(float  anExpectedNumber)  { Is((decimal)anExpectedNumber); }
        public virtual void Is(double  anExpectedNumber) { Is((decimal)anExpectedNumber); }
        /// <summary>
        /// Single point where equality is judged; a false answer from the judge triggers OnFailed.
        /// </summary>
        public virtual void Is(decimal anExpectedNumber) {
            if (!NumberJudge.Is(anExpectedNumber))
                OnFailed();
        }

        /// <summary>
        /// These go through the virtual Is(decimal), so a subclass override of it also governs
        /// them.
        /// </summary>
        public void IsZero  () { Is(0m); }
        public void IsOne   () { Is(1m); }
        public void IsTwo   () { Is(2m); }
        public void IsThree () { Is(3m); }
        
        /// <summary>
        /// The parity, sign and integer checks read the judge's properties directly and skip the
        /// decimal overloads, so overrides of Is or IsNot do not affect them.
        /// </summary>
        public void IsEven () {
            if (!NumberJudge.IsEven)
                OnFailed();
        }
        public void IsOdd () {
            if (!NumberJudge.IsOdd)
                OnFailed();
        }
        public void IsInteger () {
            if (!NumberJudge.IsInteger)
                OnFailed();
        }
        public void IsPositive () {
            if (!NumberJudge.IsPositive)
                OnFailed();
        }
        public void IsNegative () {
            if (!NumberJudge.IsNegative)
                OnFailed();
        }
        
        /// <summary>
        /// Mirrors the Is overloads: each widens to decimal and forwards to the virtual
        /// IsNot(decimal), with the same OverflowException for float or double NaN, infinity or
        /// out-of-range input.
        /// </summary>
        public void IsNot(byte anExpectedNumber)  { IsNot((decimal)anExpectedNumber); }
        public void IsNot(sbyte anExpectedNumber) { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(short anExpectedNumber)  { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(int anExpectedNumber)    { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(long anExpectedNumber)   { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(ushort anExpectedNumber) { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(uint anExpectedNumber)   { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(ulong anExpectedNumber)  { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(float anExpectedNumber)  { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(double anExpectedNumber) { IsNot((decimal)anExpectedNumber); }
        public virtual void IsNot(decimal anExpectedNumber) {
            if (!NumberJudge.IsNot(anExpectedNumber))
                OnFailed();
        }

        /// <summary>
        /// Routed through IsNot(decimal); IsNotZero fails only when the target equals 0.
        /// </summary>
        public void IsNotZero  () { IsNot(0m); } 
        public void IsNotOne   () { IsNot(1m); }  
        public void IsNotTwo   () { IsNot(2m); }  
        public void IsNotThree () { IsNot(3m); }  
        
        /// <summary>
        /// Each asks the judge's own negated property rather than inverting IsEven and its siblings
        /// here, so how a non-integer target answers is left to the judge.
        /// </summary>
        public void IsNotEven () {
            if (!NumberJudge.IsNotEven)
                OnFailed();
        }
        public void IsNotOdd () {
            if (!NumberJudge.IsNotOdd)
                OnFailed();
        }
        public void IsNotPositive () {
            if (!NumberJudge.IsNotPositive)
                OnFailed();
        }
        public void IsNotNegative () {
            if (!NumberJudge.IsNotNegative)
                OnFailed();
        }
        public void IsNotInteger () {
            if (!NumberJudge.IsNotInteger)
                OnFailed();
        }

        /// <summary>
        /// These widen to decimal and forward to IsGreaterThan(decimal). Some of them are virtual
        /// while the decimal method is not, so an override replaces only calls with that one
        /// argument type.
        /// </summary>
        public void IsGreaterThan(byte  aNumber) { IsGreaterThan((decimal)aNumber); }
        public void IsGreaterThan(sbyte aNumber) { IsGreaterThan((decimal)aNumber); }
        public virtual void IsGreaterThan(short aNumber) { IsGreaterThan((decimal)aNumber); }
        public virtual void IsGreaterThan(int aNumber)   { IsGreaterThan((decimal)aNumber); }
        public virtual void IsGreaterThan(long aNumber)  { IsGreaterThan((decimal)aNumber); }
        public void IsGreaterThan(ushort aNumber) { IsGreaterThan((decimal)aNumber); }
        public void IsGreaterThan(uint aNumber)   { IsGreaterThan((decimal)aNumber); }
        public void IsGreaterThan(ulong aNumber)  { IsGreaterThan((decimal)aNumber); }
        public virtual void IsGreaterThan(float aNumber)  { IsGreaterThan((decimal)aNumber); }
        public virtual void IsGreaterThan(double aNumber) { IsGreaterThan((decimal)aNumber); }
        /// <summary>
        /// Passes when the judge reports the target strictly above aNumber; a target of 5 passes
        /// for 4 and fails for 5.
        /// </summary>
        public void IsGreaterThan(decimal aNumber) {
            if (!NumberJudge.IsGreaterThan(aNumber))
                OnFailed();
        }
        
        /// <summary>
        /// Checks greater than or equal to 0m through IsGreaterThanOrEqualTo(decimal), so a target
        /// of 0 passes and -1 fails.
        /// </summary>
        public void IsGreaterThanMinus  () { IsGreaterThanOrEqualTo(0m); }
        /// <summary>
        /// Strict comparison: a target of 0 fails here but passes IsGreaterThanMinus.
        /// </summary>
        public void IsGreaterThanZero  () { IsGreaterThan(0m); }

        /// <summary>
        /// Uses the same forwarding scheme as IsGreaterThan, ending in the non-virtual decimal
        /// method.
        /// </summary>
        public void IsGreaterThanOrEqualTo(byte  aNumber) { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public void IsGreaterThanOrEqualTo(sbyte aNumber) { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public virtual void IsGreaterThanOrEqualTo(short aNumber) { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public virtual void IsGreaterThanOrEqualTo(int aNumber)   { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public virtual void IsGreaterThanOrEqualTo(long aNumber)  { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public void IsGreaterThanOrEqualTo(ushort aNumber) { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public void IsGreaterThanOrEqualTo(uint aNumber)   { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public void IsGreaterThanOrEqualTo(ulong aNumber)  { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public virtual void IsGreaterThanOrEqualTo(float aNumber)  { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public virtual void IsGreaterThanOrEqualTo(double aNumber) { IsGreaterThanOrEqualTo((decimal)aNumber); }
        public void IsGreaterThanOrEqualTo(decimal aNumber) {
            if (!NumberJudge.IsGreaterThanOrEqualTo(aNumber))
                OnFailed();
        }
        
        /// <summary>
        /// Makes the same test as IsGreaterThanMinus, but hands the int literal 0 straight to the
        /// judge instead of going through the decimal overload.
        /// </summary>
        public void IsGreaterThanOrEqualToZero  () {
            if (!NumberJudge.IsGreaterThanOrEqualTo(0))
                OnFailed();
        }

        /// <summary>
        /// Unlike the other comparison families, the less-than overloads do not cast to decimal.
        /// Each passes its argument in its own type to the judge, so any conversion, and any
        /// handling of float or double NaN, is left to the matching NumberJudge overload. None of
        /// these overloads can be overridden.
        /// </summary>
        public void IsLessThan(byte  aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(sbyte aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(short aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(int aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(long aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(ushort aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(uint aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(ulong aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(float aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        public void IsLessThan(double aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }
        /// <summary>
        /// Passes only when the target is strictly below aNumber, so a target of 3 fails for 3.
        /// </summary>
        public void IsLessThan(decimal aNumber) {
            if (!NumberJudge.IsLessThan(aNumber))
                OnFailed();
        }

        /// <summary>
        /// Inclusive counterpart built the same way, with one direct judge call per type; a target
        /// of 3 passes for 3.
        /// </summary>
        public void IsLessThanOrEqualTo(byte aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(sbyte aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(short aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(int aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(long aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(ushort aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(uint aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(ulong aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(float aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(double aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }
        public void IsLessThanOrEqualTo(decimal aNumber) {
            if (!NumberJudge.IsLessThanOrEqualTo(aNumber))
                OnFailed();
        }

        /// <summary>
        /// Both bounds widen to decimal before the judge sees them. Whether the ends count as
        /// inside, and what a start above the end means, is decided by NumberJudge.IsInThe.
        /// </summary>
        public void IsInThe(byte aStartNumber, byte anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsInThe(sbyte aStartNumber, sbyte anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsInThe(short aStartNumber, short anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsInThe(int aStartNumber, int anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsInThe(long aStartNumber, long anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsInThe(ushort aStartNumber, ushort anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsInThe(uint aStartNumber, uint anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsInThe(ulong aStartNumber, ulong anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        /// <summary>
        /// As with Is, a NaN, infinite or out-of-range float or double bound throws
        /// OverflowException during the cast, before any judgement.
        /// </summary>
        public virtual void IsInThe(float aStartNumber, float anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsInThe(double aStartNumber, double anEndNumber) { IsInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsInThe(decimal aStartNumber, decimal anEndNumber) {
            if (!NumberJudge.IsInThe(aStartNumber, anEndNumber))
                OnFailed();
        }

        /// <summary>
        /// Mirrors IsInThe: both bounds widen the same way and forward to the decimal IsNotInThe.
        /// </summary>
        public void IsNotInThe(byte aStartNumber, byte anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsNotInThe(sbyte aStartNumber, sbyte anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsNotInThe(short aStartNumber, short anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsNotInThe(int aStartNumber, int anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsNotInThe(long aStartNumber, long anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsNotInThe(ushort aStartNumber, ushort anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsNotInThe(uint aStartNumber, uint anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsNotInThe(ulong aStartNumber, ulong anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsNotInThe(float aStartNumber, float anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public virtual void IsNotInThe(double aStartNumber, double anEndNumber) { IsNotInThe((decimal)aStartNumber, (decimal)anEndNumber); }
        public void IsNotInThe(decimal aStartNumber, decimal anEndNumber) {
            if (!NumberJudge.IsNotInThe(aStartNumber, anEndNumber))
                OnFailed();
        }

        /// <summary>
        /// Retargets this constraint: the judge here and in the base are replaced by one judge of
        /// the new number and name; handlers bound to Failed stay.
        /// </summary>
        public void ChangeTarget(short aTargetNumber, string aTargetName) { ChangeTarget(new NumberJudge(aTargetNumber, aTargetName)); }
        /// <summary>
        /// Only short, int, long, float and double targets have overloads. By the usual implicit
        /// conversions, a byte or sbyte binds to the short one, a ushort to int and a uint to long.
        /// </summary>
        public void ChangeTarget(int aTargetNumber, string aTargetName) { ChangeTarget(new NumberJudge(aTargetNumber, aTargetName)); }
        public void ChangeTarget(long aTargetNumber, string aTargetName) { ChangeTarget(new NumberJudge(aTargetNumber, aTargetName)); }
        public void ChangeTarget(float aTargetNumber, string aTargetName) { ChangeTarget(new NumberJudge(aTargetNumber, aTargetName)); }
        public void ChangeTarget(double aTargetNumber, string aTargetName) { ChangeTarget(new NumberJudge(aTargetNumber, aTargetName)); }
        /// <summary>
        /// Both assignments must stay together: updating only _numberJudge would leave the base
        /// holding the old judge while the numeric checks here use the new one.
        /// </summary>
        private void ChangeTarget(NumberJudge aJudge) {
            _numberJudge = aJudge;
            ObjectJudge = aJudge;
        }
    }
}
