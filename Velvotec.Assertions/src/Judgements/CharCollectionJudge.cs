/*
 * Checks that every character of a character sequence meets a per-character rule: ASCII, digit, or
 * digit-or-period. A failing check reports one message through OnFailedInfoChanged and returns
 * false. Each property first applies the base null and empty tests. It then runs a
 * single-character judge from Judges.That over TargetChars and stops at the first character that
 * judge rejects.
 */
using System.Collections.Generic;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions.Judgements
{
    public class CharCollectionJudge : ListJudge
    {
        private readonly ListModel<char> _targetChars;

        /// <summary>
        /// The same sequence goes to the base as a non-generic IEnumerable for the inherited list
        /// checks. It is also kept as a ListModel&lt;char&gt;, which the character properties scan.
        /// </summary>
        public CharCollectionJudge( IEnumerable<char> someCharacters, string aTargetName )
            : base( (System.Collections.IEnumerable)someCharacters, aTargetName )
        {
            this._targetChars = new ListModel<char>( someCharacters );
        }

        /// <summary>
        /// Builds a judge with no characters. The base gets only the name, and _targetChars is left
        /// unassigned, so it stays null.
        /// </summary>
        public CharCollectionJudge( string aTargetName )
            : base( aTargetName )
        {
        }

        public bool IsAscii
        {
            get
            {
                // An empty sequence fails just as a null one does, so an empty sequence is never
                // reported as ASCII. For the characters 'a' and 'b', both pass and the property
                // returns true.
                if( IsNull || IsEmpty || TargetChars.FalseForAny(delegate(char obj)
                                                                        {
                                                                           return Judges.That( obj ).IsAscii;
                                                                        }))
                {
                    OnFailedInfoChanged( "all characters is ascii" );
                    return false;
                }
                return true;
            }
        }

        public bool IsNumber
        {
            get
            {
                if( IsNull || IsEmpty || TargetChars.FalseForAny( delegate( char obj )
                                                                        {
                                                                            return Judges.That( obj ).IsNumber;
                                                                        } ) )
                {
                    OnFailedInfoChanged( "all character is number" );
                    return false;
                }
                return true;
            }
        }

        public bool IsNumberOrPeriod
        {
            get
            {
                if( IsNull || IsEmpty || TargetChars.FalseForAny( delegate( char obj )
                     {
                         return Judges.That( obj ).IsNumber || Judges.That( obj ).Is( '.' );
                     } ) )
                {
                    OnFailedInfoChanged( "all character is number or perild" );
                    return false;
                }
                return true;
            }
        }

        internal ListModel<char> TargetChars
        {
            get
            {
                return this._targetChars;
            }
        }
    }
}
