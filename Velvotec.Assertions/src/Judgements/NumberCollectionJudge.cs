/*
 * Judges a sequence of numbers as a whole. Each constructor copies the input into a decimal list,
 * so every check compares in decimal, whatever the source type. Each check hands a single-number
 * judge every item through a lambda and asks TargetNumbers.FalseForAny about that predicate. It
 * returns false and reports a collection-level message through OnFailedInfoChanged when the target
 * is null or FalseForAny returns true. ContainsNegative is the one check that passes on the
 * opposite FalseForAny result.
 */
using System.Collections;
using System.Collections.Generic;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements
{
    public class NumberCollectionJudge : ListJudge
    {
        /// <summary>
        /// The decimal copy that every check reads. It stays null when the judge is built from a
        /// name only.
        /// </summary>
        private readonly ListModel<decimal> _targetNumbers;


        public NumberCollectionJudge(IEnumerable<float> someNumbers, string aTargetName)
            : base(someNumbers, aTargetName)
        {
            _targetNumbers = new ListModel<decimal>();
            // An explicit float-to-decimal cast throws OverflowException for NaN, for infinities
            // and for magnitudes beyond decimal's range (about 7.9e28). Such input therefore fails
            // here, at construction, not inside a check.
            foreach (float number in someNumbers) _targetNumbers.Add((decimal) number);
        }

        public NumberCollectionJudge(IEnumerable<double> someNumbers, string aTargetName)
            : base(someNumbers, aTargetName)
        {
            _targetNumbers = new ListModel<decimal>();
            // Double converts to decimal with at most 15 significant digits, so 0.1 becomes
            // exactly 0.1m. NaN, infinities and out-of-range values throw OverflowException here,
            // as they do for float.
            foreach (double number in someNumbers) _targetNumbers.Add((decimal) number);
        }

        public NumberCollectionJudge(IEnumerable<decimal> someNumbers, string aTargetName)
            : base(someNumbers, aTargetName)
        {
            // Already decimal, so the numbers are copied without any conversion.
            _targetNumbers = new ListModel<decimal>(someNumbers);
        }

        /// <summary>
        /// Leaves _targetNumbers null. Every check tests IsNull first and relies on the
        /// short-circuit || to avoid reading TargetNumbers.
        /// </summary>
        public NumberCollectionJudge(string aTargetName)
            : base(aTargetName)
        {
        }


        public bool ContainsNegative
        {
            get
            {
                // Uses the same FalseForAny call as IsGreaterThanMinus but negated. For a non-null
                // target, exactly one of the two checks passes, and each has its own failure
                // message.
                if (IsNull || !TargetNumbers.FalseForAny(obj => Judges.That(obj).IsGreaterThanMinus))
                {
                    OnFailedInfoChanged("contains negative number");
                    return false;
                }
                return true;
            }
        }

        public bool IsGreaterThanOrEqualToZero
        {
            // Shares IsGreaterThanMinus's test and reports that check's "all greater than minus"
            // message.
            get { return IsGreaterThanMinus; }
        }

        public bool IsGreaterThanMinus
        {
            get
            {
                if (IsNull || TargetNumbers.FalseForAny(obj => Judges.That(obj).IsGreaterThanMinus))
                {
                    OnFailedInfoChanged("all greater than minus");
                    return false;
                }
                return true;
            }
        }

        public bool IsLessThanZero
        {
            get
            {
                // Passes the int 0 to the single-number IsLessThan check, which is a different
                // member from the IsNegative check used below. The two can be changed
                // independently.
                if (IsNull || TargetNumbers.FalseForAny(obj => Judges.That(obj).IsLessThan(0)))
                {
                    OnFailedInfoChanged("all less than zero");
                    return false;
                }
                return true;
            }
        }

        public bool IsNegative
        {
            get
            {
                if (IsNull || TargetNumbers.FalseForAny(obj => Judges.That(obj).IsNegative))
                {
                    OnFailedInfoChanged("all negative number");
                    return false;
                }
                return true;
            }
        }

        public bool IsNotGreaterThanMinus
        {
            get
            {
                // Every number must not be greater than or equal to 0; a zero makes this check
                // fail.
                if (IsNull ||
                    TargetNumbers.FalseForAny(
                        obj => !Judges.That(obj).IsGreaterThanOrEqualTo(0)))
                {
                    OnFailedInfoChanged("all not greater than minus");
                    return false;
                }
                return true;
            }
        }

        public bool IsNotNegative
        {
            get
            {
                if (IsNull || TargetNumbers.FalseForAny(obj => Judges.That(obj).IsNotNegative))
                {
                    OnFailedInfoChanged("all not negative number");
                    return false;
                }
                return true;
            }
        }

        public bool IsNotPositive
        {
            get
            {
                if (IsNull || TargetNumbers.FalseForAny(obj => Judges.That(obj).IsNotPositive))
                {
                    OnFailedInfoChanged("all not positive number");
                    return false;
                }
                return true;
            }
        }

        public bool IsPositive
        {
            get
            {
                if (IsNull || TargetNumbers.FalseForAny(obj => Judges.That(obj).IsPositive))
                {
                    OnFailedInfoChanged("all positive number");
                    return false;
                }
                return true;
            }
        }


        /// <summary>
        /// Internal, and it returns the stored list itself, not a copy, so anything added through
        /// it changes what later checks see.
        /// </summary>
        internal ListModel<decimal> TargetNumbers
        {
            get { return _targetNumbers; }
        }

        /// <summary>
        /// aNumber is captured by the lambda and judged against each decimal item. On failure,
        /// CreateExpectedMessage puts the bound into the message.
        /// </summary>
        public bool IsGreaterThan(decimal aNumber)
        {
            if (IsNull ||
                TargetNumbers.FalseForAny(
                    obj => Judges.That(obj).IsGreaterThan(aNumber)))
            {
                OnFailedInfoChanged(CreateExpectedMessage("all greater than", aNumber));
                return false;
            }
            return true;
        }

        public bool IsLessThan(decimal aNumber)
        {
            if (IsNull ||
                TargetNumbers.FalseForAny(
                    obj => Judges.That(obj).IsLessThan(aNumber)))
            {
                OnFailedInfoChanged(CreateExpectedMessage("all less than", aNumber));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inverts the single-number IsGreaterThan for each item, so any item that would pass
        /// IsGreaterThan(aNumber) on its own makes this check fail.
        /// </summary>
        public bool IsNotGreaterThan(decimal aNumber)
        {
            if (IsNull ||
                TargetNumbers.FalseForAny(
                    obj => !Judges.That(obj).IsGreaterThan(aNumber)))
            {
                OnFailedInfoChanged(CreateExpectedMessage("all not greater than", aNumber));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inverts IsLessThan for each item in the same way: any item that passes
        /// IsLessThan(aNumber) alone makes this check fail.
        /// </summary>
        public bool IsNotLessThan(decimal aNumber)
        {
            if (IsNull ||
                TargetNumbers.FalseForAny(
                    obj => !Judges.That(obj).IsLessThan(aNumber)))
            {
                OnFailedInfoChanged(CreateExpectedMessage("all not less than", aNumber));
                return false;
            }
            return true;
        }
    }
}
