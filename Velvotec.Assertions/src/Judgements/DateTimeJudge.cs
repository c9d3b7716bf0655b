/*
 * Judges a single DateTime: equality, ordering against one bound, and membership in a range. A
 * failing check raises a message through OnFailedInfoChanged and returns false. Year through
 * Millisecond each return a fresh NumberJudge over one field and hand it to
 * BindFailedInfoChangedEvent with that field's label, so number checks can chain off the date.
 * Every check tests IsNull before it reads TargetDateTime, and a null target fails every
 * comparison.
 */
using System;

namespace Velvotec.Assertions.Judgements
{
    [Editing]
    public class DateTimeJudge : ObjectJudge
    {
        //fields
        private readonly DateTime _targetDateTime = new DateTime();
       
        // constructor methods
        public DateTimeJudge( string aTargetName )
            : base( null, aTargetName )
        {
        }
        
        /// <summary>
        /// The date is boxed into the base as the object target and also stored as a typed field,
        /// so the comparisons below work on the DateTime without unboxing.
        /// </summary>
        public DateTimeJudge( DateTime aTargetDateTime, string aTargetName )
            : base( aTargetDateTime, aTargetName )
        {
            _targetDateTime = aTargetDateTime;
        }

        // properties
        public NumberJudge Year
        {
            get
            {
                // A null target still yields a NumberJudge, built from the name alone, so a caller
                // can keep chaining on Year without a separate null check.
                NumberJudge result = null;
                if( IsNull )
                {
                    result = new NumberJudge( TargetName );
                }
                else
                {
                    result = new NumberJudge( TargetDateTime.Year, TargetName );
                }

                // The label "Year" marks which part of the date a failure from the returned judge
                // belongs to. Month through Millisecond follow the same steps with their own
                // labels.
                BindFailedInfoChangedEvent( result, "Year" );
                return result;
            }
        }

        public NumberJudge Month
        {
            get
            {
                NumberJudge result = null;
                if( IsNull )
                {
                    result = new NumberJudge( TargetName );
                }
                else
                {
                    result = new NumberJudge( TargetDateTime.Month, TargetName );
                }
                
                BindFailedInfoChangedEvent( result, "Month" );
                return result;
            }
        }

        public NumberJudge Day
        {
            get
            {
                NumberJudge result = null;
                if( IsNull )
                {
                    result = new NumberJudge( TargetName );
                }
                else
                {
                    result = new NumberJudge( TargetDateTime.Day, TargetName );
                }

                BindFailedInfoChangedEvent( result, "Day" );
                return result;
            }
        }

        public NumberJudge Hour
        {
            get
            {
                NumberJudge result = null;
                if( IsNull )
                {
                    result = new NumberJudge( TargetName );
                }
                else
                {
                    result = new NumberJudge( TargetDateTime.Hour, TargetName );
                }

                BindFailedInfoChangedEvent( result, "Hour" );
                return result;
            }
        }

        public NumberJudge Minute
        {
            get
            {
                NumberJudge result = null;
                if( IsNull )
                {
                    result = new NumberJudge( TargetName );
                }
                else
                {
                    result = new NumberJudge( TargetDateTime.Minute, TargetName );
                }

                BindFailedInfoChangedEvent( result, "Minute" );
                return result;
            }
        }

        public NumberJudge Second
        {
            get
            {
                NumberJudge result = null;
                if( IsNull )
                {
                    result = new NumberJudge( TargetName );
                }
                else
                {
                    result = new NumberJudge( TargetDateTime.Second, TargetName );
                }

                BindFailedInfoChangedEvent( result, "Second" );
                return result;
            }
        }

        public NumberJudge Millisecond
        {
            get
            {
                NumberJudge result = null;
                if( IsNull )
                {
                    result = new NumberJudge( TargetName );
                }
                else
                {
                    result = new NumberJudge( TargetDateTime.Millisecond, TargetName );
                }

                BindFailedInfoChangedEvent( result, "Millisecond" );
                return result;
            }
        }

        protected DateTime TargetDateTime
        {
            get
            {
                return this._targetDateTime;
            }
        }

        // methods
        public bool Is( DateTime anExpectedDateTime )
        {
            // DateTime.Equals compares ticks only and ignores Kind, so two values one tick apart
            // fail, while a UTC and a local value with equal ticks pass.
            if( IsNull || !TargetDateTime.Equals( anExpectedDateTime ) )
            {
                OnFailedInfoChanged( CreateExpectedMessage( anExpectedDateTime ) );
                return false;
            }
            return true;
        }

        public bool IsNot( DateTime aProhibitedDateTime )
        {
            // Also fails on a null target, so IsNot is not simply the opposite of Is: both return
            // false when the target is null.
            if( IsNull || TargetDateTime.Equals( aProhibitedDateTime ) )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "not", aProhibitedDateTime ) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes when the target is at or before aBackDateTime, so equal times pass. For example, a
        /// target of 10:00 against 10:00 passes, while 10:01 fails.
        /// </summary>
        public bool IsFront( DateTime aBackDateTime )
        {
            if( IsNull || aBackDateTime < TargetDateTime )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "front", aBackDateTime ) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Passes when the target is at or after aFrontDateTime, equal times included.
        /// </summary>
        public bool IsBack( DateTime aFrontDateTime )
        {
            if( IsNull || TargetDateTime < aFrontDateTime )
            {
                OnFailedInfoChanged( CreateExpectedMessage( "back", aFrontDateTime ) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both ends are exclusive, and the bounds are not reordered. If aStartDateTime is later
        /// than anEndDateTime, every target fails.
        /// </summary>
        public bool IsDuring( DateTime aStartDateTime, DateTime anEndDateTime )
        {
            if( IsNull || TargetDateTime <= aStartDateTime || anEndDateTime <= TargetDateTime )
            {
                // The bounds are joined into the message with DateTime's default string
                // conversion, so the text follows the current culture's format.
                OnFailedInfoChanged( CreateExpectedMessage( "during " + aStartDateTime + " to " + anEndDateTime ) );
                return false;
            }
            return true;
        }

        /// <summary>
        /// Unlike IsDuring, the bounds may come in either order, and both ends are inclusive. For a
        /// 1st-to-3rd range, the 1st, 2nd and 3rd pass.
        /// </summary>
        public bool IsInThe( DateTime aStartDateTime, DateTime anEndDateTime )
        {
            DateTime anEmlementDateTime = aStartDateTime;
            DateTime aMaxDateTime = anEndDateTime;
            // For a start on the 3rd and an end on the 1st, the swap makes the 1st the lower bound
            // and the 3rd the upper bound before the target is compared.
            if( anEndDateTime < aStartDateTime )
            {
                anEmlementDateTime = anEndDateTime;
                aMaxDateTime = aStartDateTime;
            }

            if( IsNull || TargetDateTime < anEmlementDateTime || aMaxDateTime < TargetDateTime )
            {
                // The message shows the bounds after the swap, lower first, rather than in the
                // order the caller gave them.
                OnFailedInfoChanged( CreateExpectedMessage( "is in the " + anEmlementDateTime + " to " + aMaxDateTime ) );
                return false;
            }
            return true;
        }
    }
}
