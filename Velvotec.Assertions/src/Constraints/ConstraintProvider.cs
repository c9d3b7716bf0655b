using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using Velvotec.Assertions.Judgements;

namespace Velvotec.Assertions.Constraints
{
    /// <summary>
    /// Creates the constraint for each kind of value and turns its failure into an exception: an
    /// ArgumentException naming the argument for the argument factories, an
    /// AssertionFailedException for the others. The message is the failed judge's
    /// JudgementFailedInfo.Message, which names the target.
    /// </summary>
    public class ConstraintProvider
    {
        // FIELDS
        /// <summary>
        /// Set once in the constructor, so every constraint of one provider fails the same way.
        /// </summary>
        private readonly bool _isForArgument;

        // CONSTRUCT METHODS
        private ConstraintProvider( bool isForArgument )
        {
            _isForArgument = isForArgument;
        }

        // PUBLIC METHODS
        /// <summary>
        /// For Asserts.That: a failure throws AssertionFailedException.
        /// </summary>
        public static ConstraintProvider CreateForAssertionConstraints()
        {
            return new ConstraintProvider( false );
        }

        /// <summary>
        /// For Asserts.ForArgument: a failure throws ArgumentException.
        /// </summary>
        public static ConstraintProvider CreateForArgumentsAssertionConstraints()
        {
            return new ConstraintProvider( true );
        }

        /// <summary>
        /// For Expects.ForArgument: a failure throws ArgumentException.
        /// </summary>
        public static ConstraintProvider CreateForArgumentConstraints()
        {
            return new ConstraintProvider( true );
        }

        /// <summary>
        /// For Expects.That and Expects.ThatEnvironment: a failure throws AssertionFailedException.
        /// </summary>
        public static ConstraintProvider CreateForEnvironmentConstraints()
        {
            return new ConstraintProvider( false );
        }

        public IObjectConstraint That( object aTargetObject, string aTargetName ) { return bind( new ObjectConstraint( aTargetObject, aTargetName ) ); }

        /// <summary>
        /// Checks at once that the expression is true, so nothing is returned.
        /// </summary>
        public void That( bool aTargetExpression, string aTargetName ) { bind( new BooleanConstraint( aTargetExpression, aTargetName ) ).IsTrue(); }

        public ICharConstraint That( char aTargetChar, string aTargetName ) { return bind( new CharConstraint( aTargetChar, aTargetName ) ); }

        public IStringConstraint That( string aTargetString, string aTargetName ) { return bind( new StringConstraint( aTargetString, aTargetName ) ); }

        public INumberConstraint That( byte aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( sbyte aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( short aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( int aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( long aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( ushort aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( uint aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( ulong aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( float aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( double aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public INumberConstraint That( decimal aTargetNumber, string aTargetName ) { return bind( new NumberConstraint( aTargetNumber, aTargetName ) ); }

        public IDateTimeConstraint That( DateTime aTargetDateTime, string aTargetName ) { return bind( new DateTimeConstraint( aTargetDateTime, aTargetName ) ); }

        public IArrayConstraint That( Array aTargetArray, string aTargetName ) { return bind( new ArrayConstraint( aTargetArray, aTargetName ) ); }

        public IListConstraint That( IList aTargetList, string aTargetName ) { return bind( new ListConstraint( aTargetList, aTargetName ) ); }

        public ISizeConstraint That( Size aTargetSize, string aTargetName ) { return bind( new SizeConstraint( aTargetSize, aTargetName ) ); }

        public ISizeConstraint That( SizeF aTargetSize, string aTargetName ) { return bind( new SizeConstraint( aTargetSize, aTargetName ) ); }

        public IPointConstraint That( Point aTargetPoint, string aTargetName ) { return bind( new PointConstraint( aTargetPoint, aTargetName ) ); }

        public IPointConstraint That( PointF aTargetPoint, string aTargetName ) { return bind( new PointConstraint( aTargetPoint, aTargetName ) ); }

        public IRectangleConstraint That( Rectangle aTargetRectangle, string aTargetName ) { return bind( new RectangleConstraint( aTargetRectangle, aTargetName ) ); }

        public IRectangleConstraint That( RectangleF aTargetRectangleF, string aTargetName ) { return bind( new RectangleConstraint( aTargetRectangleF, aTargetName ) ); }

        public ITypeConstraint That( Type aTargetType, string aTargetName ) { return bind( new TypeConstraint( aTargetType, aTargetName ) ); }

        public IFileSystemInfoConstraint That( FileSystemInfo aTargetFileSystemInfo, string aTargetName ) { return bind( new FileSystemInfoConstraint( aTargetFileSystemInfo, aTargetName ) ); }

        public IColorConstraint That( Color aTargetColor, string aTargetName ) { return bind( new ColorConstraint( aTargetColor, aTargetName ) ); }

        public IBitmapConstraint That( Bitmap aTargetBitmap, string aTargetName ) { return bind( new BitmapConstraint( aTargetBitmap, aTargetName ) ); }

        public IMemberInfoConstraint That( MemberInfo aTargetInfo, string aTargetName ) { return bind( new MemberInfoConstraint( aTargetInfo, aTargetName ) ); }

        /// <summary>
        /// Leaves turning the object into a list to ListJudge, as JudgeProvider.ThatList does.
        /// </summary>
        public IListConstraint ThatList( object aTargetListObject, string aTargetName )
        {
            return bind( new ListConstraint( new ListJudge( aTargetListObject, aTargetName ) ) );
        }

        public IEnvironmentInfoConstraint ThatEnvironment()
        {
            EnvironmentInfoConstraint result = new EnvironmentInfoConstraint();
            result.Failed += onFailed;
            return result;
        }

        // PRIVATE METHODS
        /// <summary>
        /// The constraints raise Failed only when a check answers false, so every Failed is a
        /// failure of the check.
        /// </summary>
        private TConstraint bind<TConstraint>( TConstraint aConstraint ) where TConstraint : IObjectConstraint
        {
            aConstraint.Failed += onFailed;
            return aConstraint;
        }

        private void onFailed( object sender, JudgementFailedEventArgs e )
        {
            if( _isForArgument )
            {
                throw new ArgumentException( e.Message, e.TargetName );
            }
            throw new AssertionFailedException( e.Message );
        }
    }
}
