/*
 * Wraps a value and an optional display name in a typed constraint object, so the caller can run
 * checks on the value. Each That overload forwards to one assertion ConstraintProvider, which is
 * created on first use and then reused. The argument's static type picks the overload through
 * normal C# overload resolution, and that choice sets which constraint interface comes back.
 * ForArgument reaches a second provider, built by a different factory and cached in its own field.
 * Fail throws AssertionProhibitedCodeAreaException, but only at call sites compiled with DEBUG
 * defined.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.IO;
using System.Reflection;

using Velvotec.Assertions.Constraints;
using Velvotec.Assertions.Core;

namespace Velvotec.Assertions
{
	/// <summary>
	/// Provides methods for creating constraints to check class invariants.
	/// </summary>
	public static class Asserts
	{
		#region Fields

		/// <summary>
		/// Holds the provider behind Provider. It stays null until the first That, ThatList or
		/// ThatEnvironment call.
		/// </summary>
		private static ConstraintProvider _constraintProvider;
		/// <summary>
		/// Holds the provider returned by ForArgument. It is separate from _constraintProvider, so
		/// the two factories never share an instance.
		/// </summary>
		private static ConstraintProvider _argumentConstraintProvider;

		#endregion

		#region Properties

		/// <summary>
		/// Provides constraint provider for argument assert.
		/// </summary>
		public static ConstraintProvider ForArgument
		{
			get 
			{
				// The factory runs only while the field is null, so later reads return the same
				// cached instance.
				if( _argumentConstraintProvider == null )
				{
					_argumentConstraintProvider = ConstraintProvider.CreateForArgumentsAssertionConstraints();
				}
				return _argumentConstraintProvider; 	
			}
		}

		#endregion

		#region Methods

		#region Provider

		/// <summary>
		/// Every That, ThatList and ThatEnvironment call in this class goes through this property,
		/// so the assertion provider is built only when one of them is first called.
		/// </summary>
		private static ConstraintProvider Provider
		{
			get 
			{
				if( _constraintProvider == null )
				{
					_constraintProvider = ConstraintProvider.CreateForAssertionConstraints();
				}
				return _constraintProvider;
			}
		}

		/// <summary>
		/// Oh no, process reach prohibited code area.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void Fail()
		{
			// Passes the default message to the overload below, which does the checking,
			// formatting and throwing.
			Fail( ExceptionMessageProvider.UnSupportedCodeAreaMessage );
		}

		/// <summary>
		/// Oh no, process reach prohibited code area.
		/// </summary>
		[System.Diagnostics.Conditional("DEBUG")]
		public static void Fail( string aMessage )
		{
			// The message is checked through Expects.ForArgument, not through this class's own
			// providers.
			Expects.ForArgument.That( aMessage, "aMessage" ).InstanceIsCreated();
			// The message is framed by two leading blank lines and one trailing blank line, and
			// indented by four, so it stands apart inside the exception text.
			StringBuilder pProhibitedCodeMessage = new StringBuilder();
			pProhibitedCodeMessage.AppendLine();
			pProhibitedCodeMessage.AppendLine();
			pProhibitedCodeMessage.AppendLine( StringUtility.ToIndented( aMessage, 4, true ) );
			pProhibitedCodeMessage.AppendLine();
			// The method never returns normally. Because of the Conditional attribute, callers
			// built without DEBUG skip the call entirely and keep running past it.
			throw new AssertionProhibitedCodeAreaException( pProhibitedCodeMessage.ToString() );
		}

		#region That

		/// <summary>
		/// When no name is given, the one-argument overloads pass string.Empty as the target name.
		/// </summary>
		public static IObjectConstraint That( object aTargetObject )
		{
			return Provider.That( aTargetObject, string.Empty );
		}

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
			// Unlike the other overloads, the bool forms return nothing, so the provider's result
			// is dropped and no checks can be chained. The check happens inside the provider call
			// itself.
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
		/// The char, DateTime, Color and Bitmap one-argument forms call this class's own
		/// two-argument overload instead of Provider. The end result is the same provider call with
		/// an empty name.
		/// </summary>
		public static ICharConstraint That( char aTargetChar )
		{
			return That( aTargetChar, string.Empty );
		}

		public static ICharConstraint That( char aTargetChar, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetChar, aTargetName );
		}

		/// <summary>
		/// A string argument binds here rather than to the object overload because string is the
		/// more specific type. A string held in an object variable would get IObjectConstraint
		/// instead.
		/// </summary>
		public static IStringConstraint That( string aTargetString )
		{
			return Provider.That( aTargetString, string.Empty );
		}

		public static IStringConstraint That( string aTargetString, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetString, aTargetName );
		}

		/// <summary>
		/// Each integer, floating-point and decimal type has its own overload, and all of them
		/// return the same INumberConstraint interface. This exact-type binding avoids boxing and
		/// avoids any implicit widening by the compiler.
		/// </summary>
		public static INumberConstraint That( byte aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( byte aTargetNumber, [NonNullable]string aTargetName )
		{
            return Provider.That( aTargetNumber, aTargetName );
		}

		public static INumberConstraint That( sbyte aTargetNumber )
		{
			return Provider.That( aTargetNumber, string.Empty );
		}

		public static INumberConstraint That( sbyte aTargetNumber, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetNumber, aTargetName );
		}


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

		/// <summary>
		/// DateTime is a struct, so it never binds to the object overload unless it is cast or
		/// already boxed.
		/// </summary>
		public static IDateTimeConstraint That( DateTime aTargetDateTime )
		{
			return That( aTargetDateTime, string.Empty );
		}

		/// <summary>
		/// Unlike most named overloads here, the name parameter carries no NonNullable attribute.
		/// The same holds for the MemberInfo form below.
		/// </summary>
		public static IDateTimeConstraint That( DateTime aTargetDateTime, string aTargetName )
		{
			return Provider.That( aTargetDateTime, aTargetName );
		}

		/// <summary>
		/// An array of any element type binds here rather than to the IList overload. Array
		/// converts to IList but IList does not convert to Array, which makes this overload the
		/// better match.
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
		/// Lists whose static type implements IList, but is not an array, bind here.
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
		/// Size and SizeF share one ISizeConstraint interface. Point and PointF, and Rectangle and
		/// RectangleF, are paired the same way below.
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

		/// <summary>
		/// Type derives from MemberInfo, so a Type argument binds here and returns ITypeConstraint,
		/// not IMemberInfoConstraint.
		/// </summary>
		public static ITypeConstraint That( Type aTargetType )
		{
			return Provider.That( aTargetType, string.Empty );
		}

		public static ITypeConstraint That( Type aTargetType, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetType, aTargetName );
		}

		/// <summary>
		/// DirectoryInfo and FileInfo arguments both derive from FileSystemInfo and both bind here.
		/// </summary>
		public static IFileSystemInfoConstraint That( FileSystemInfo aTargetFileSystemInfo )
		{
			return Provider.That( aTargetFileSystemInfo, string.Empty );
		}

		public static IFileSystemInfoConstraint That( FileSystemInfo aTargetFileSystemInfo, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetFileSystemInfo, aTargetName );
		}

		public static IColorConstraint That( Color aTargetColor )
		{
			return That( aTargetColor, string.Empty );
		}

		public static IColorConstraint That( Color aTargetColor, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetColor, aTargetName );
		}

		public static IBitmapConstraint That( Bitmap aTargetBitmap )
		{
			return That( aTargetBitmap, string.Empty );
		}

		public static IBitmapConstraint That( Bitmap aTargetBitmap, [NonNullable]string aTargetName )
		{
			return Provider.That( aTargetBitmap, aTargetName );
		}

		/// <summary>
		/// Reflection members that are not Type, such as MethodInfo or PropertyInfo, bind here.
		/// </summary>
		public static IMemberInfoConstraint That( MemberInfo aTargetInfo )
		{
			return Provider.That( aTargetInfo, string.Empty );
		}

		public static IMemberInfoConstraint That( MemberInfo aTargetInfo, string aTargetName )
		{
			return Provider.That( aTargetInfo, aTargetName );
		}

		#endregion

		#region ThatList	

		/// <summary>
		/// Accepts a plain object, so values whose static type is not IList can still get an
		/// IListConstraint. Any conversion or check is left to the provider's ThatList.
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
        
		/// <returns>Target <c>Environment</c> <seealso cref="IEnvironmentInfoConstraint"/>.</returns>
		public static IEnvironmentInfoConstraint ThatEnvironment()
		{
			// Takes no target value. It still goes through the lazily built assertion provider, so
			// calling it alone is enough to create that provider.
			return Provider.ThatEnvironment();
		}

		#endregion

		#endregion

		#endregion
	}
}
