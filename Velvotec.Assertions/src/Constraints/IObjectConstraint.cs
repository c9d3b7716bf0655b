/*
 * Declares judgements common to any checked object: value and reference comparison, null and
 * creation checks, with nested constraints on its type, hash codes and strings.
 */
using System;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints {
   public interface IObjectConstraint {
      //- property -------------------------------------------------
      ITypeConstraint Type { get; }
      INumberConstraint HashCodes { get; }
      IStringConstraint Strings { get; }

      //- judge --------------------------------------------------
      void Is(object anExpectedObject);
      void IsNot(object aProhibitedObject);

      void IsNull();
      void IsNotNull();

      void IsCreated();
      void InstanceIsCreated();

      void ReferenceIs(object anExpectedObject);
      void ReferenceIsNot(object aProhibitedObject);

      /// <summary>
      /// Judge methods return void, so this event is the only outcome channel declared here.
      /// </summary>
      event EventHandler<JudgementFailedEventArgs> Failed;
   }
}
