using System;

namespace Velvotec.Assertions.Constraints {
   /// <summary>
   /// .Validate the type.
   /// </summary>
   public interface ITypeConstraint : IObjectConstraint {
      //- property -------------------------------------------------
      /// <summary>
      /// .Gets FullName string constraint.
      /// </summary>
      IStringConstraint FullName { get; }

      /// <summary>
      /// .Gets Name string constraint.
      /// </summary>
      IStringConstraint Name { get; }



      //- judge... -------------------------------------------------
      /// <summary>
      /// .Judge whether the given type is equal.
      /// </summary>
      void Is(Type anExpectedType);

      /// <summary>
      /// .Judge whether the given type is an enumeration type (array).
      /// </summary>
      void IsEnumerable();

      /// <summary>
      /// .Judge whether the given type is an enumeration.
      /// </summary>
      void IsEnumType();

      /// <summary>
      /// .Judge whether the given type is a generic type.
      /// </summary>
      void IsGenericType();

      /// <summary>
      /// .Judge whether the given type is inherited from the expected type or equal to the expected type.
      /// </summary>
      void IsInheritedOrEqualTo(Type anExpectedType);

      /// <summary>
      /// .Judge whether the given type is inherited form the type of the given instance or is eqal to the instance.
      /// </summary>
      void IsInheritedOrEqualToTypeOf(object anExpectedTypeObject);

      /// <summary>
      /// .Judge whether the given type is not equal.
      /// </summary>
      void IsNot(Type aProhibitedType);

      /// <summary>
      /// Not-equal counterpart of IsEnumType.
      /// </summary>
      void IsNotEnumType();

      /// <summary>
      /// .Judge whether the given type is inherited from the prohibited type or equal to the prohibited type.
      /// </summary>
      void IsNotInheritedOrEqualTo(Type aProhibitedType);

      /// <summary>
      /// Judge whether the given type is inherited from the type of the given instance or is equal to the instance.
      /// </summary>
      void IsNotInheritedOrEqualToTypeOf(object aProhibitedTypeObject);

      /// <summary>
      /// Judge whether the given type is not the type of the given instance.
      /// </summary>
      void IsNotTypeOf(object aProhibitedTypeObject);

      /// <summary>
      /// .Judge whether the type is the number type.
      /// </summary>
      void IsNumberType();

      /// <summary>
      /// .Judge whether the type is an reference type.
      /// </summary>
      void IsReferenceType();

      /// <summary>
      /// .Judge whether the given type is the type of the given instance.
      /// </summary>
      void IsTypeOf(object anExpectedTypeObject);

      /// <summary>
      /// .Judge whether the type is an value type.
      /// </summary>
      void IsValueType();

   }
}
