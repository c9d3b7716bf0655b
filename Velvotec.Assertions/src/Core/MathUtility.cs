using System;

namespace Velvotec.Assertions.Core
{
    /// <summary>
    /// The utility of mathematics
    /// </summary>
    public static class MathUtility
    {
        /// <summary>
        /// Gets a digit number of the number.
        /// </summary>
        /// <param name="aNumber">figure</param>
        /// <returns>digit number</returns>
        public static int GetDigitNumber(int aNumber)
        {
            string number = Convert.ToString(aNumber);
            // The minus sign is not a digit. -123 gives "-123", length 4, result 3; zero gives 1.
            if (aNumber < 0)
            {
                return number.Length - 1;
            }
            // Positive integer
            return number.Length;
        }


        /// <summary>
        /// Gets percentage.
        /// </summary>
        /// <param name="aTargetCount">Number of targets</param>
        /// <param name="aCurrentCount">current number</param>
        /// <returns>percentage</returns>
        public static int GetPercentage(int aTargetCount, int aCurrentCount)
        {
            return GetPercentage(aTargetCount, aCurrentCount, false);
        }
        
        /// <summary>
        /// Gets percentage.
        /// </summary>
        /// <param name="aTargetCount">Number of targets</param>
        /// <param name="aCurrentCount">current number</param>
        /// <param name="isUpperOneHundred">Whether straddle one-hundred-percent</param>
        /// <returns>percentage</returns>
        public static int GetPercentage(int aTargetCount, int aCurrentCount, bool isUpperOneHundred)
        {
            // Checked first so that equal counts, including 0 and 0, give 100 without dividing.
            if (aTargetCount == aCurrentCount)
            {
                return 100;
            }
            double targetedCount = aTargetCount;
            double currentCount = aCurrentCount;
            double percentage = currentCount / targetedCount;
            if (percentage < 0)
            {
                return 0;
            }

            // Convert.ToInt32 rounds half to even. 3 of 8 gives 37.5, which becomes 38, while 1 of
            // 8 gives 12.5, which becomes 12.
            int result = Convert.ToInt32(percentage * 100);
            // Values above 100 are kept unless capping is asked for: 15 of 10 gives 150, or 100
            // with the flag.
            if (isUpperOneHundred == true && result > 100)
            {
                return 100;
            }

            return result;
        }


        /// <summary>
        /// Gets the differences of two numbers.
        /// </summary>
        /// <param name="aNumber1">one number</param>
        /// <param name="aNumber2">another number</param>
        /// <returns>the differences of two numbers</returns>
        public static int GetDeffirence(int aNumber1, int aNumber2)
        {
            if (aNumber1 == aNumber2)
            {
                return 0;
            }

            int deffirence = 0;
            if (aNumber1 < aNumber2)
            {
                // Counts one step per integer between the two, so the result is the absolute
                // difference: 3 and 7 give 4.
                for (int loop = aNumber1; loop < aNumber2; loop++)
                {
                    ++deffirence;
                }
            }
            else
            {
                for (int loop = aNumber2; loop < aNumber1; loop++)
                {
                    ++deffirence;
                }
            }

            return deffirence;
        }

        /// <summary>
        /// Assertion whether target number is odd.
        /// </summary>
        /// <param name="aNumber">target number</param>
        /// <returns>result of assertion</returns>
        public static bool IsOddNumber(int aNumber)
        {
            // Tested as "not even, and one less is even". C# remainders keep the dividend's sign
            // (-3 % 2 is -1), so testing for a remainder of 1 would miss negatives.
            if (IsEvenNumber(aNumber) == true)
            {
                return false;
            }

            return IsEvenNumber(aNumber - 1);
        }

        /// <summary>
        /// Assertion whether target number is odd.
        /// </summary>
        /// <param name="aNumber">target number</param>
        /// <returns>result of assertion</returns>
        public static bool IsOddNumber(double aNumber)
        {
            // A non-integer is neither odd nor even. 2.5 and 1.5 both leave a non-zero remainder,
            // so this returns false.
            if (IsEvenNumber(aNumber) == true)
            {
                return false;
            }

            return IsEvenNumber(aNumber - 1);
        }

        /// <summary>
        /// Assertion whether target number is odd.
        /// </summary>
        /// <param name="aNumber">target number</param>
        /// <returns>result of assertion</returns>
        public static bool IsOddNumber(decimal aNumber)
        {
            if (IsEvenNumber(aNumber)  == true)
            {
                return false;
            }

            return IsEvenNumber(aNumber - 1.0M);
        }


        /// <summary>
        /// Assertion whether target number is even.
        /// </summary>
        /// <param name="aNumber">target number</param>
        /// <returns>result of assertion</returns>
        public static bool IsEvenNumber(int aNumber)
        {
            return aNumber % 2 == 0;
        }

        /// <summary>
        /// Assertion whether target number is even.
        /// </summary>
        /// <param name="aNumber">target number</param>
        /// <returns>result of assertion</returns>
        public static bool IsEvenNumber(double aNumber)
        {
            // Exact comparison: 4.0 is even, 4.5 is not.
            return aNumber % 2 == 0;
        }

        /// <summary>
        /// Assertion whether target number is even.
        /// </summary>
        /// <param name="aNumber">target number</param>
        /// <returns>result of assertion</returns>
        public static bool IsEvenNumber(decimal aNumber)
        {
            return aNumber % 2 == 0.0M;
        }
    }
}
