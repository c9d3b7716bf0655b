/*
 * Date-time checks: each part from year down to millisecond is exposed as a number check. The
 * value itself is compared for equality with one date-time, for order relative to one date-time,
 * or against a start and end pair in two forms.
 */
using System;

namespace Velvotec.Assertions.Constraints
{
    public interface IDateTimeConstraint : IObjectConstraint
    {
        INumberConstraint Year { get; }

        INumberConstraint Month { get; }

        INumberConstraint Day { get; }

        INumberConstraint Hour { get; }

        INumberConstraint Minute { get; }

        INumberConstraint Second { get; }

        INumberConstraint Millisecond { get; }

        void Is(DateTime anExpectedDateTime);

        void IsNot(DateTime aProhibitedDateTime);

        void IsFront(DateTime aDateTime);

        void IsBack(DateTime aDateTime);

        void IsDuring(DateTime aStartDateTime, DateTime anEndDateTime);

        void IsInThe(DateTime aStartDateTime, DateTime anEndDateTime);
    }
}
