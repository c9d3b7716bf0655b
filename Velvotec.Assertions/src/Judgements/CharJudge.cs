using System;
using System.Text;

namespace Velvotec.Assertions.Judgements
{
    /// <summary>
    /// Judgment to share test to Char.
    /// </summary>
    public class CharJudge : ObjectJudge
    {
        /// <summary>
        /// Initialization of CharJudge class
        /// </summary>
        /// <param name="aTargetChar">target Char</param>
        public CharJudge(char aTargetChar) 
            : this(aTargetChar, string.Empty)
        {
        }


        /// <summary>
        /// Initialization of CharJudge class
        /// </summary>
        /// <param name="aTargetChar">target Char</param>
        /// <param name="aTargetName">target object name</param>
        public CharJudge(char aTargetChar, string aTargetName) 
            : base(aTargetChar, aTargetName)
        {
            // The name-only constructor passes null to the base and leaves this at '\0'. Every
            // check tests IsNull first, so that default is never compared.
            _targetChar = aTargetChar;
        }

        private char _targetChar;

        /// <summary>
        /// Initialization of CharJudge class
        /// </summary>
        /// <param name="aTargetName">target object name</param>
        internal CharJudge(string aTargetName)
            : base(null, aTargetName)
        {
        }
        #region " Property "

        /// <summary>
        /// Gets target char.
        /// </summary>
        protected char TargetChar
        {
            get { return _targetChar;}
        }

        /// <summary>
        /// Gets the constraint of code.
        /// </summary>
        public NumberJudge Code
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    // Code is the UTF-16 code unit value, e.g. 'A' gives 65.
                    judge = new NumberJudge((int) this.TargetChar, TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"Code");
                return judge;
            }
        }

        /// <summary>
        /// Gets the constraint of Byte count.
        /// </summary>
        public NumberJudge ByteCount
        {
            get
            {
                NumberJudge judge = null;
                if (base.IsNull == true)
                {
                    judge = new NumberJudge(TargetName);
                }
                else
                {
                    // Counted in the shift_jis encoding rather than as UTF-16 length, so IsOneByte
                    // and IsTwoByte follow that encoding's widths. The encoding is looked up again
                    // on every access.
                    judge = new NumberJudge(Encoding.GetEncoding("shift_jis").GetByteCount(TargetChar.ToString()), TargetName);
                }

                this.BindFailedInfoChangedEvent(judge,"ByteCount");
                return judge;
            }
        }


        /// <summary>
        /// Gets the assertion whether target char is ascii.
        /// </summary>
        public bool IsAscii
        {
            get
            {
                if (IsNull == true)
                {
                    base.OnFailedInfoChanged("ascii character");
                    return false;
                }

                // char is unsigned, so only the upper bound 0x7F can reject a character.
                if (TargetChar < '\x00' || '\x7f' < TargetChar)
                {
                    base.OnFailedInfoChanged("ascii character");
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Gets the assertion whether target char is alphabet or not.
        /// </summary>
        public bool IsAlphabet
        {
            get
            {
                if (IsNull == true)
                {
                    base.OnFailedInfoChanged("alphabet character");
                    return false;
                }

                // Only ASCII letters count; accented letters and letters of other scripts fail.
                if ('A' <= TargetChar && TargetChar <= 'Z')
                {
                    return true;
                }

                if ('a' <= TargetChar && TargetChar <= 'z')
                {
                    return true;
                }

                base.OnFailedInfoChanged("alphabet character");
                return false;
            }
        }


        private static char[] _numberCharacters = null;

        /// <summary>
        /// Gets the number char set.
        /// </summary>
        private static char[] NumberCharacters
        {
            get
            {
                if (_numberCharacters == null)
                {
                    // Created on first use. It holds only the ten ASCII digits, so full-width
                    // digits and digits of other scripts are not numbers here.
                    _numberCharacters = new char[] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
                }

                return _numberCharacters;
            }
        }



        /// <summary>
        /// Gets the assertion whether target char is space or not.
        /// </summary>
        public bool IsSpace
        {
            get
            {
                if (IsNull == true)
                {
                    base.OnFailedInfoChanged("space character");
                    return false;
                }

                // Accepts the ASCII space and the full-width space; tab and other whitespace fail.
                if ((this.TargetChar == ' ') ||
                    (this.TargetChar == '　'))
                {
                    return true;
                }

                base.OnFailedInfoChanged("space character");
                return false;
            }
        }


        /// <summary>
        /// Gets the assertion whether target char is tab or not.
        /// </summary>
        public bool IsTab
        {
            get
            {
                if (IsNull == true)
                {
                    base.OnFailedInfoChanged("tab character");
                    return false;
                }

                if ((this.TargetChar != '\t'))
                {
                    base.OnFailedInfoChanged("tab character");
                    return false;
                }

                return true;
            }
        }


        /// <summary>
        /// Gets the assertion whether target char is new line or not.
        /// </summary>
        public bool IsNewLine
        {
            get
            {
                if (IsNull == true)
                {
                    base.OnFailedInfoChanged("new line character");
                    return false;
                }

                // CR or LF on its own passes, since a char cannot hold a CRLF pair.
                if (this.TargetChar == '\n' ||
                    this.TargetChar == '\r')
                {
                    return true;
                }

                base.OnFailedInfoChanged("new line character");
                return false;
            }
        }




        /// <summary>
        /// Gets the assertion whether target char is one byte or not.
        /// </summary>
        public bool IsOneByte
        {
            get
            {
                // Failure info comes from the ByteCount judge, labelled "ByteCount". A null target
                // fails there too.
                if (this.ByteCount.Is(1) == false)
                {
                    return false;
                }

                return true;
            }
        }




        /// <summary>
        /// Gets the assertion whether target char is two byte or not.
        /// </summary>
        public bool IsTwoByte
        {
            get
            {
                if (this.ByteCount.Is(2) == false)
                {
                    return false;
                }

                return true;
            }
        }




        /// <summary>
        /// Gets the constraint whether target char is number.
        /// </summary>
        public bool IsNumber
        {
            get
            {
                //Assertion the char is not null.
                if (IsNull == true)
                {
                    base.OnFailedInfoChanged("number character");
                    return false;
                }

                //Check the target char is number.
                foreach (char numberChar in NumberCharacters)
                {
                    if (TargetChar == numberChar)
                    {
                        // Number
                        return true;
                    }
                }

                //Target char don't number.
                base.OnFailedInfoChanged("number character");
                return false;
            }
        }


        #endregion


        #region " Method "

        /// <summary>
        /// Assertion whether the char is.
        /// </summary>
        /// <param name="anExpectedChar">Expected char</param>
        public bool Is(char anExpectedChar)
        {
            // A null target fails before any comparison.
            if (this.IsNull == true || TargetChar != anExpectedChar)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage(anExpectedChar));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Assertion whether the char is not.
        /// </summary>
        /// <param name="aProhibitedChar">Prohibited char</param>
        public bool IsNot(char aProhibitedChar)
        {
            if (this.IsNull == true || Is(aProhibitedChar) == true)
            {
                base.OnFailedInfoChanged(CreateExpectedMessage("not", aProhibitedChar));
                return false;
            }

            return true;
        }

        #endregion

    }
}
