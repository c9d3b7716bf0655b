using System;
using Velvotec.Assertions.Judgements;

namespace  Velvotec.Assertions.Constraints
{
    /// <summary>
    /// Constraint for assertion of a DateTime object.
    /// </summary>
    public class DateTimeConstraint : ObjectConstraint , IDateTimeConstraint
    {
        /// <summary>
        /// Initialization of DateTimeConstraint class
        /// </summary>
        /// <param name="aTargetDateTime">Target</param>
        /// <param name="aTargetName">Display name of target</param>
        public DateTimeConstraint(System.DateTime aTargetDateTime, string aTargetName) 
            : this(new DateTimeJudge(aTargetDateTime, aTargetName))
        {
        }           

        /// <summary>
        /// Initialization of DateTimeConstraint class
        /// </summary>
        /// <param name="aJudge">Target judge</param>
        public DateTimeConstraint(DateTimeJudge aJudge) : base(aJudge)
        {
            // Keeps a typed reference to the judge given to the base, so component and comparison
            // checks fill the same failure info the base reports.
            _dateTimeJudge = aJudge;
        }

        private readonly DateTimeJudge _dateTimeJudge;

        #region " Propaties "

        /// <summary>
        /// Gets the constraint of Year component.
        /// </summary>
        public INumberConstraint Year
        {
            get
            {
                // Each access wraps a new number judge for the component and forwards its failures
                // to this constraint. Nothing is cached, so each read starts fresh.
                var constraint = new NumberConstraint(DateTimeJudge.Year);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of Month component.
        /// </summary>
        public INumberConstraint Month
        {
            get
            {
                var constraint = new NumberConstraint(DateTimeJudge.Month);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of Day component.
        /// </summary>
        public INumberConstraint Day
        {
            get
            {
                var constraint = new NumberConstraint(DateTimeJudge.Day);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of Hour component.
        /// </summary>
        public INumberConstraint Hour
        {
            get
            {
                var constraint = new NumberConstraint(DateTimeJudge.Hour);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of Minute component.
        /// </summary>
        public INumberConstraint Minute
        {
            get
            {
                var constraint = new NumberConstraint(DateTimeJudge.Minute);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of Second component.
        /// </summary>
        public INumberConstraint Second
        {
            get
            {
                var constraint = new NumberConstraint(DateTimeJudge.Second);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the constraint of Millisecond component.
        /// </summary>
        public INumberConstraint Millisecond
        {
            get
            {
                var constraint = new NumberConstraint(DateTimeJudge.Millisecond);
                this.BindFailedEvent(constraint);
                return constraint;
            }
        }

        /// <summary>
        /// Gets the DateTime Judge.
        /// </summary>
        protected DateTimeJudge DateTimeJudge
        {
            get { return _dateTimeJudge; }
        }

        #endregion


        #region " Method "


        /// <summary>
        /// Assertion whether the object is an expected.
        /// </summary>
        /// <param name="anExpectedDateTime">Expected object</param>
        public void Is(System.DateTime anExpectedDateTime)
        {
            // As in the other constraints, OnFailed is raised only when the judge returns false,
            // and the failure text comes from the judge.
            if (this.DateTimeJudge.Is(anExpectedDateTime) == false)
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion whether the object is not an expected.
        /// </summary>
        /// <param name="aProhibitedDateTime">Prohibited object</param>
        public void IsNot(System.DateTime aProhibitedDateTime)
        {
            if (this.DateTimeJudge.IsNot(aProhibitedDateTime) == false)
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion that the DateTime references before from argument DateTime
        /// </summary>
        /// <param name="aDateTime">comparison object</param>
        public void IsFront(System.DateTime aDateTime)
        {
            if (this.DateTimeJudge.IsFront(aDateTime) == false)
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion that the DateTime references after from argument DateTime
        /// </summary>
        /// <param name="aDateTime">comparison object</param>
        public void IsBack(System.DateTime aDateTime)
        {
            if (this.DateTimeJudge.IsBack(aDateTime) == false)
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion that the DateTime references between start DateTime and end DateTime.
        /// This is not contains equal start and end.
        /// </summary>
        /// <param name="aStartDateTime">start comparison object</param>
        /// <param name="anEndDateTime">end comparison object</param>
        public void IsDuring(System.DateTime aStartDateTime, System.DateTime anEndDateTime)
        {
            // IsDuring and IsInThe differ only at the boundaries: a target equal to the start or
            // end fails here but passes IsInThe.
            if (this.DateTimeJudge.IsDuring(aStartDateTime, anEndDateTime) == false)
            {
                this.OnFailed();
            }
        }

        /// <summary>
        /// Assertion that the DateTime references between start DateTime and end DateTime.
        /// This is contains equal start and end.
        /// </summary>
        /// <param name="aStartDateTime">start comparison object</param>
        /// <param name="anEndDateTime">end comparison object</param>
        public void IsInThe(System.DateTime aStartDateTime, System.DateTime anEndDateTime)
        {
            if (this.DateTimeJudge.IsInThe(aStartDateTime, anEndDateTime) == false)
            {
                this.OnFailed();
            }
        }



        #endregion





    }
}
