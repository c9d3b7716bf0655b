/*
 * Asserts facts about a Type through a TypeJudge: each check calls OnFailed when the judge answers
 * false, and FullName and Name wrap the judge's name values in a fresh StringConstraint, passed to
 * BindFailedEvent, on every access. Checks come in Type-argument and object-argument forms, and
 * negative checks such as IsNot and IsNotEnumType read the judge's own negative answers.
 */
using System;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints
{
	public class TypeConstraint : ObjectConstraint, ITypeConstraint
	{
		#region -=-=-=-=-=- 宒》Ё·?? -=-=-=-=-=-

		/// <summary>
		/// Same judge given to the base constructor, kept typed as TypeJudge.
		/// </summary>
		private readonly TypeJudge _typeJudge;

		#endregion

		#region -=-=-=-=-=- ????打Ё‹ü??... -=-=-=-=-=-

		public TypeConstraint(Type aTargetType, string aTargetName)
			: this(new TypeJudge(aTargetType, aTargetName))
		{
		}

		internal TypeConstraint(TypeJudge aJudge)
			: base(aJudge)
		{
			// A constructor body always runs after its base(...) call, so this argument check
			// follows the base constructor's use of aJudge.
			Expects.ForArgument.That(aJudge, "aJudge").IsNotNull();
			_typeJudge = aJudge;
		}

		#endregion

		#region -=-=-=-=-=- 宒》Ё·?? -=-=-=-=-=-

		public IStringConstraint FullName
		{
			get
			{
				StringConstraint lStringVerificationCode = new StringConstraint(TypeJudge.FullName);
				BindFailedEvent(lStringVerificationCode);

				return lStringVerificationCode;
			}
		}

		public IStringConstraint Name
		{
			get
			{
				StringConstraint lStringVerificationCode = new StringConstraint(TypeJudge.Name);
				BindFailedEvent(lStringVerificationCode);

				return lStringVerificationCode;
			}
		}

		protected TypeJudge TypeJudge
		{
			get
			{
				return _typeJudge;
			}
		}

		#endregion

		#region -=-=-=-=-=- 非常だが?Ь©? -=-=-=-=-=-

		public void Is(Type anExpectedType)
		{
			if (!TypeJudge.Is(anExpectedType))
			{
				OnFailed();
			}
		}

		public void IsEnumerable()
		{
			if (!TypeJudge.IsEnumerable)
			{
				OnFailed();
			}
		}

		public void IsEnumType()
		{
			if (!TypeJudge.IsEnumType)
			{
				OnFailed();
			}
		}

		public void IsGenericType()
		{
			if (!TypeJudge.IsGenericType)
			{
				OnFailed();
			}
		}

		/// <summary>
		/// The inheritance test is left entirely to the judge; this class only turns a false answer
		/// into OnFailed.
		/// </summary>
		public void IsInheritedOrEqualTo(Type anExpectedType)
		{
			if (!TypeJudge.IsInheritedOrEqualTo(anExpectedType))
			{
				OnFailed();
			}
		}

		/// <summary>
		/// The TypeOf overloads take an object and pass it to the judge as is, while the Type
		/// overloads pass a Type.
		/// </summary>
		public void IsInheritedOrEqualToTypeOf(object anExpectedTypeObject)
		{
			if (!TypeJudge.IsInheritedOrEqualToTypeOf(anExpectedTypeObject))
			{
				OnFailed();
			}
		}

		public void IsNot(Type aProhibitedType)
		{
			if (!TypeJudge.IsNot(aProhibitedType))
			{
				OnFailed();
			}
		}

		public void IsNotEnumType()
		{
			if (!TypeJudge.IsNotEnumType)
			{
				OnFailed();
			}
		}

		public void IsNotInheritedOrEqualTo(Type aProhibitedType)
		{
			if (!TypeJudge.IsNotInheritedOrEqualTo(aProhibitedType))
			{
				OnFailed();
			}
		}

		public void IsNotInheritedOrEqualToTypeOf(object aProhibitedTypeObject)
		{
			if (!TypeJudge.IsNotInheritedOrEqualToTypeOf(aProhibitedTypeObject))
			{
				OnFailed();
			}
		}

		public void IsNotTypeOf(object aProhibitedTypeObject)
		{
			if (!TypeJudge.IsNotTypeOf(aProhibitedTypeObject))
			{
				OnFailed();
			}
		}

		public void IsTypeOf(object anExpectedTypeObject)
		{
			if (!TypeJudge.IsTypeOf(anExpectedTypeObject))
			{
				OnFailed();
			}
		}

		/// <summary>
		/// 测量對象は値タイプになっていることを確認します。
		/// </summary>
		public void IsValueType()
		{
			if (!TypeJudge.IsValueType)
			{
				OnFailed();
			}
		}


		/// <summary>
		/// IsNumberType, IsValueType and IsReferenceType are independent judge flags; no check here
		/// derives one from another.
		/// </summary>
		public void IsNumberType()
		{
			if (!TypeJudge.IsNumberType)
			{
				OnFailed();
			}
		}

		public void IsReferenceType()
		{
			if (!TypeJudge.IsReferenceType)
			{
				OnFailed();
			}
		}

		#endregion
	}

}
