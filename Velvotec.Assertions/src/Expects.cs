using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

using Velvotec.Assertions.Constraints;

namespace Velvotec.Assertions
{
	/// <summary>
	/// Provides methods for creating constraints to check methods' arguments, class invariants and pre-condition.
	/// </summary>
	public static class Expects
	{
		#region Fields

		/// <summary>
		/// Backing field for Provider; stays null until the first check made through this class
		/// creates it.
		/// </summary>
		private static ConstraintProvider _constraintProvider;
		/// <summary>
		/// Backing field for ForArgument. It is kept apart from _constraintProvider so argument
		/// checks and environment checks each use the provider kind built for them.
		/// </summary>
		private static ConstraintProvider _argumentConstraintProvider;

		#endregion

		#region Properties

		/// <summary>
		/// Provides constraint provider for argument assertions.
		/// </summary>
		public static ConstraintProvider ForArgument
		{
			// Creates the provider on first use and returns the same instance on every later call.
			// Callers must not expect a fresh provider per check.
			get 
			{
				if( _argumentConstraintProvider == null )
				{
					// Argument provider, as opposed to the environment provider returned by
					// Provider. Choosing the wrong factory here would change which kind of
					// constraints every Expects.ForArgument check gets.
					_argumentConstraintProvider = ConstraintProvider.CreateForArgumentConstraints();
				}
				return _argumentConstraintProvider; 	
			}
		}

		#endregion

		#region Methods

		#region Provider

		/// <summary>
		/// Shared provider behind every That, ThatList and ThatEnvironment overload in this class.
		/// Like ForArgument, it is created once on first access and then reused.
		/// </summary>
		private static ConstraintProvider Provider
		{
			get 
			{
				if( _constraintProvider == null )
				{
					// Environment factory, unlike the argument factory used by ForArgument, so
					// plain Expects.That checks and argument checks go through different
					// providers.
					_constraintProvider = ConstraintProvider.CreateForEnvironmentConstraints();
				}
				return _constraintProvider;
			}
		}

		#region That

		/// <summary>
		/// Provides general object constraint.
		/// </summary>
		/// <param name="aTargetObject">Target Object.</param>
		/// <returns>Constraint interface for the object.</returns>
		public static IObjectConstraint That( object aTargetObject )
		{
			// With no name given, an empty string is passed rather than null. This keeps the name
			// parameter consistent with its NonNullable marking on the named overloads.
			return Provider.That( aTargetObject, string.Empty );
		}

		/// <summary>
		/// Provides general object constraint.
		/// </summary>
		/// <param name="aTargetObject">Target object.</param>
		/// <param name="aTargetName">Target object name to be shown in exception message.</param>
		/// <returns>Constraint interface for the object.</returns>
		public static IObjectConstraint That( object aTargetObject, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetObject, aTargetName );
		}

		/// <summary>
		/// Provides boolean constraint.
		/// </summary>
		/// <param name="aTargetExpression">Target expression.</param>
		public static void That( bool aTargetExpression )
		{
			// Returns nothing, so a boolean check cannot be chained. The provider evaluates the
			// expression at this call.
			Provider.That( aTargetExpression, string.Empty );
		}
		
		/// <summary>
		/// Provides boolean constraint.
		/// </summary>
		/// <param name="aTargetExpression">Target expression.</param>
		/// <param name="aTargetName">Target object name to be shown in exception message.</param>
		public static void That( bool aTargetExpression, [NonNullable]string aTargetName )
		{
			Provider.That( aTargetExpression, aTargetName );
		}

		/// <summary>
		/// Provides char constraint.
		/// </summary>
		/// <param name="aTargetChar">Target <c>Char</c>.</param>
		/// <returns>Constraint interface for the <c>Char</c>.</returns>
		public static ICharConstraint That( char aTargetChar )
		{
			// Goes through the named overload in this class rather than straight to Provider. Any
			// change to the named char overload therefore applies to both forms.
			return That( aTargetChar, string.Empty );
		}

		/// <summary>
		/// Provides char constraint.
		/// </summary>
		/// <param name="aTargetChar">Target <c>Char</c>.</param>
		/// <param name="aTargetName">Target object name to be shown in exception message.</param>
		/// <returns>Constraint interface for the <c>Char</c>.</returns>
		public static ICharConstraint That( char aTargetChar, [NonNullable]string aTargetName )
		{
			// The name given here is passed unchanged to the provider, which shows it in the
			// exception message.
			return Provider.That( aTargetChar, aTargetName );
		}

		/// <summary>
		/// Provides string constraint.
		/// </summary>
		/// <param name="aTargetString">Target string.</param>
		/// <returns>Constraint interface for the string.</returns>
		public static IStringConstraint That( string aTargetString )
		{
			// A null string reaches the provider unchanged. Whether null is rejected is decided by
			// the constraint that is later chained onto the result, not by this call.
			return Provider.That( aTargetString, string.Empty );
		}

		/// <summary>
		/// Provides string constraint.
		/// </summary>
		/// <param name="aTargetString">Target string.</param>
		/// <param name="aTargetName">Target object name to be shown in exception message.</param>
		/// <returns>Constraint interface for the string.</returns>
		public static IStringConstraint That( string aTargetString, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetString, aTargetName );
		}

		/// <summary>
		/// Provides byte constraint.
		/// </summary>
		/// <param name="aTargetNumber">Target <c>Byte</c>.</param>
		/// <returns>Constraint interface for the <c>Byte</c>.</returns>
		public static INumberConstraint That( byte aTargetNumber )
		{
			// Every numeric overload, signed or unsigned, integral or floating, returns the same
			// INumberConstraint. One set of numeric checks therefore serves byte through decimal.
			return Provider.That( aTargetNumber, string.Empty );
		}

		/// <summary>
		/// Provides byte constraint.
		/// </summary>
		/// <param name="aTargetNumber">Target <c>Byte</c>.</param>
		/// <param name="aTargetName">Target object name to be shown in exception message.</param>
		/// <returns>Constraint interface for the <c>Byte</c>.</returns>
		public static INumberConstraint That( byte aTargetNumber, [NonNullable]string aTargetName )
		{
            return Provider.That( aTargetNumber, aTargetName );
		}

		/// <summary>
		/// Provides sbyte constraint.
		/// </summary>
		/// <param name="aTargetNumber">Target <c>SByte</c>.</param>
		/// <returns>Constraint interface for the <c>SByte</c>.</returns>
		public static INumberConstraint That( sbyte aTargetNumber )
		{
			// SByte has its own overload so that it binds here, instead of widening to a larger
			// numeric overload or being boxed into the object overload.
			return Provider.That( aTargetNumber, string.Empty );
		}

		/// <summary>
		/// Provides sbyte constraint.
		/// </summary>
		/// <param name="aTargetNumber">Target <c>SByte</c>.</param>
		/// <param name="aTargetName">Target object name to be shown in exception message.</param>
		/// <returns>Constraint interface for the <c>SByte</c>.</returns>
		public static INumberConstraint That( sbyte aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}


		/// <summary>
		/// Short and the other numeric overloads below follow the same pattern. The unnamed form
		/// passes an empty name, and the named form forwards the given name.
		/// </summary>
		public static INumberConstraint That( short aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( short aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}

		public static INumberConstraint That( int aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( int aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}

		public static INumberConstraint That( long aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( long aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}

		public static INumberConstraint That( ushort aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( ushort aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}

		public static INumberConstraint That( uint aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( uint aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}

		public static INumberConstraint That( ulong aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( ulong aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}

		/// <summary>
		/// Float and double also return INumberConstraint. Comparisons made through it on these
		/// types are subject to whatever handling of NaN and rounding the provider uses.
		/// </summary>
		public static INumberConstraint That( float aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( float aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}

		public static INumberConstraint That( double aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( double aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}
		
		public static INumberConstraint That( decimal aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( decimal aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}

		public static IDateTimeConstraint That( DateTime aTargetDateTime )
		{
			// Delegates to the named overload in this class. This overload's name parameter has no
			// NonNullable marking, unlike most others.
			return That( aTargetDateTime, string.Empty );
		}

		public static IDateTimeConstraint That( DateTime aTargetDateTime, string aTargetName )
		{
			return Provider.That( aTargetDateTime, aTargetName );
		}

		/// <summary>
		/// Array takes priority over IList for array arguments because it is the more specific
		/// type. Arrays therefore get IArrayConstraint, not IListConstraint.
		/// </summary>
		public static IArrayConstraint That( Array aTargetArray )
		{
			return Provider.That( aTargetArray, string.Empty );
		}

		public static IArrayConstraint That( Array aTargetArray, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetArray, aTargetName );
		}

		/// <summary>
		/// Any IList that is not an Array lands here, including non-generic lists.
		/// </summary>
		public static IListConstraint That( IList aTargetList )
		{
			return Provider.That( aTargetList, string.Empty );
		}

		public static IListConstraint That( IList aTargetList, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetList, aTargetName );
		}


		/// <summary>
		/// Size and SizeF share ISizeConstraint, so integer and floating sizes are checked through
		/// the same interface.
		/// </summary>
		public static ISizeConstraint That( Size aTargetSize )
		{
			return Provider.That( aTargetSize, string.Empty );
		}
        
		public static ISizeConstraint That( Size aTargetSize, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetSize, aTargetName );
		}

		public static ISizeConstraint That( SizeF aTargetSize )
		{
			return Provider.That( aTargetSize, string.Empty );
		}

		public static ISizeConstraint That( SizeF aTargetSize, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetSize, aTargetName );
		}


		/// <summary>
		/// Point and PointF share IPointConstraint.
		/// </summary>
		public static IPointConstraint That( Point aTargetPoint )
		{
			return Provider.That( aTargetPoint, string.Empty );
		}

		public static IPointConstraint That( Point aTargetPoint, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetPoint, aTargetName );
		}

		public static IPointConstraint That( PointF aTargetPoint )
		{
			return Provider.That( aTargetPoint, string.Empty );
		}

		public static IPointConstraint That( PointF aTargetPoint, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetPoint, aTargetName );
		}


		/// <summary>
		/// Rectangle and RectangleF share IRectangleConstraint.
		/// </summary>
		public static IRectangleConstraint That( Rectangle aTargetRectangle )
		{
			return Provider.That( aTargetRectangle, string.Empty );
		}

		public static IRectangleConstraint That( Rectangle aTargetRectangle, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetRectangle, aTargetName );
		}

		public static IRectangleConstraint That( RectangleF aTargetRectangleF )
		{
			return Provider.That( aTargetRectangleF, string.Empty );
		}

		public static IRectangleConstraint That( RectangleF aTargetRectangleF, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetRectangleF, aTargetName );
		}

		public static ITypeConstraint That( Type aTargetType )
		{
			return Provider.That( aTargetType, string.Empty );
		}

		public static ITypeConstraint That( Type aTargetType, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetType, aTargetName );
		}

		/// <param name="aTargetFileSystemInfo">Target <see cref="FileSystemInfo"/>.</param>
		/// <returns>Constraint interface for the <see cref="FileSystemInfo"/>.</returns>
		public static IFileSystemInfoConstraint That( FileSystemInfo aTargetFileSystemInfo )
		{
			return Provider.That( aTargetFileSystemInfo, string.Empty );
		}

		/// <param name="aTargetFileSystemInfo">Target <see cref="FileSystemInfo"/>.</param>
		/// <param name="aTargetName">Target object name to be shown in exception message.</param>
		/// <returns>Constraint interface for the <see cref="FileSystemInfo"/>.</returns>
		public static IFileSystemInfoConstraint That( FileSystemInfo aTargetFileSystemInfo, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetFileSystemInfo, aTargetName );
		}

		/// <summary>
		/// Delegates to the named Color overload in this class instead of calling Provider
		/// directly.
		/// </summary>
		public static IColorConstraint That( Color aTargetColor )
		{
			return That( aTargetColor, string.Empty );
		}

		public static IColorConstraint That( Color aTargetColor, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetColor, aTargetName );
		}

		/// <summary>
		/// Delegates to the named Bitmap overload in this class. The bitmap is passed by reference,
		/// and nothing here disposes of it.
		/// </summary>
		public static IBitmapConstraint That( Bitmap aTargetBitmap )
		{
			return That( aTargetBitmap, string.Empty );
		}

		public static IBitmapConstraint That( Bitmap aTargetBitmap, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetBitmap, aTargetName );
		}

		public static IMemberInfoConstraint That( MemberInfo aTargetInfo )
		{
			return Provider.That( aTargetInfo, string.Empty );
		}

		/// <summary>
		/// The name parameter has no NonNullable marking here.
		/// </summary>
		public static IMemberInfoConstraint That( MemberInfo aTargetInfo, string aTargetName )
		{
			return Provider.That( aTargetInfo, aTargetName );
		}

		#endregion
        
		#region ThatList

		/// <summary>
		/// Takes an object rather than an IList, so it can be called for values whose static type
		/// is not IList. The provider decides how the object is treated as a list.
		/// </summary>
		public static IListConstraint ThatList( object aTargetListObject )
		{
			return Provider.ThatList( aTargetListObject, string.Empty );
		}

		public static IListConstraint ThatList( object aTargetListObject, [NonNullable]string aTargetName )
		{
			return Provider.ThatList( aTargetListObject, aTargetName );
		}

		#endregion

		#region ThatEnvironment

		/// <summary>
		/// Takes no target. The constraint applies to the runtime environment itself, so there is
		/// no name to report.
		/// </summary>
		public static IEnvironmentInfoConstraint ThatEnvironment()
		{
			return Provider.ThatEnvironment();
		}

		#endregion
        
		#endregion

		#endregion
	}
}
