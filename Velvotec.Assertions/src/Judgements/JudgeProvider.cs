/*
 * Creates a type-specific judge for each kind of value a caller wants to check and wires that
 * judge's failure reporting to this provider. Each That overload without a name forwards with
 * string.Empty. Each named overload builds the matching judge and passes it through
 * bindFailedInfoChanged before returning it. When the provider allows failure events, every bound
 * judge applies its failure info to the one LastFailedInfo the provider keeps. When it doesn't,
 * judges are told not to raise the event and no handler is attached. The bool overload differs
 * from the rest by running its check at once.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Velvotec.Assertions.Judgements
{
    internal class JudgeProvider 
    {
        // FIELDS
        private JudgementFailedInfo _lastFailedInfo;
        /// <summary>
        /// Set by the constructor. bindFailedInfoChanged reads it to decide both the judge's own
        /// AllowFailedInfoChangedEvent flag and whether a handler is attached.
        /// </summary>
        private readonly bool       _allowFailedEvent = true;

        // CONSTRUCT METHODS
        private JudgeProvider( bool allowFailedEvent )
        {
            _allowFailedEvent = allowFailedEvent;
        }

        // PROPERTIES
        internal JudgementFailedInfo LastFailedInfo
        {
            get
            {
                // A provider whose judges never failed still returns a freshly constructed
                // JudgementFailedInfo rather than null.
                if( _lastFailedInfo == null )
                {
                    _lastFailedInfo = new JudgementFailedInfo();
                }
                return _lastFailedInfo;
            }
        }

        private bool AllowFailedEvent
        {
            get{
                return _allowFailedEvent;
            }
        }

        // PUBLIC METHODS
        public static JudgeProvider CreateForNotAllowFailedEvent()
        {
            // Judges from this provider have failure events switched off, and nothing they report
            // reaches LastFailedInfo.
            return new JudgeProvider( false );
        }

        public static JudgeProvider CreateForAllowFailedEvent()
        {
            return new JudgeProvider( true );
        }

        public ObjectJudge That( object aTargetObject )
        {
            // Any argument without a more specific overload, such as a custom class instance,
            // resolves here and gets a plain ObjectJudge.
            return this.That( aTargetObject, string.Empty );
        }

        public ObjectJudge That( object anObject, string aName )
        {
            ObjectJudge result = new ObjectJudge( anObject, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public bool That( bool aTargetBoolean )
        {
            return this.That( aTargetBoolean, string.Empty );
        }

        public bool That( bool aBoolean, string aName )
        {
            // Unlike the other overloads, this returns the result of IsTrue instead of the judge.
            // The judge is bound before IsTrue is read, so any failure that IsTrue raises is
            // already routed to LastFailedInfo.
            BooleanJudge judge = new BooleanJudge( aBoolean,aName );
            bindFailedInfoChanged( judge );
            return judge.IsTrue;
        }
        
        public CharJudge That( char aTargetChar )
        {
            return this.That( aTargetChar, string.Empty );
        }

        public CharJudge That( char aTargetChar, string aTargetName )
        {
            CharJudge result = new CharJudge( aTargetChar, aTargetName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// A string argument resolves to this overload instead of the IEnumerable one because
        /// string is an exact match, so strings get a StringJudge rather than a ListJudge of
        /// characters.
        /// </summary>
        public StringJudge That( string aTargetString )
        {
            return this.That( aTargetString, string.Empty );
        }

        public StringJudge That( string aString, string aName )
        {
            StringJudge result = new StringJudge( aString, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// Each numeric type has its own pair of overloads, so the value reaches the NumberJudge
        /// constructor in its own type instead of being implicitly converted to another one.
        /// </summary>
        public NumberJudge That( byte aNumber )
        {
            return this.That( aNumber,string.Empty );
        }

        public NumberJudge That( byte aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( sbyte aNumber )
        {
            return this.That( aNumber, string.Empty );
        }

        public NumberJudge That( sbyte aNumber, string aName)
        {
            NumberJudge result = new NumberJudge( aNumber, aName);
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( short aNumber )
        {
            return this.That( aNumber, string.Empty );
        }

        public NumberJudge That( short aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( int aTargetNumber )
        {
            return this.That( aTargetNumber, string.Empty );
        }

        public NumberJudge That( int aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( long aTargetNumber )
        {
            return this.That( aTargetNumber, string.Empty );
        }

        public NumberJudge That( long aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( ushort aTargetNumber )
        {
            return this.That( aTargetNumber, string.Empty );
        }

        public NumberJudge That( ushort aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( uint aTargetNumber )
        {
            return this.That( aTargetNumber, string.Empty );
        }

        public NumberJudge That( uint aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( ulong aTargetNumber )
        {
            return this.That( aTargetNumber, string.Empty );
        }

        public NumberJudge That( ulong aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( float aTargetNumber )
        {
            return this.That( aTargetNumber, string.Empty );
        }

        public NumberJudge That( float aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( double aTargetNumber )
        {
            return this.That( aTargetNumber, string.Empty );
        }

        public NumberJudge That( double aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public NumberJudge That( decimal aTargetNumber )
        {
            return this.That( aTargetNumber, string.Empty );
        }

        public NumberJudge That( decimal aNumber, string aName )
        {
            NumberJudge result = new NumberJudge( aNumber, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public DateTimeJudge That( DateTime aDateTime )
        {
            return That( aDateTime, string.Empty ); 
        }

        public DateTimeJudge That( DateTime aDateTime, string aName )
        {
            DateTimeJudge result = new DateTimeJudge( aDateTime, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// Size and SizeF both map to SizeJudge, and the Point and Rectangle pairs likewise share
        /// one judge each. The judge receives the value in its integer or floating form.
        /// </summary>
        public SizeJudge That( Size aTargetSize )
        {
            return this.That( aTargetSize, string.Empty );
        }

        public SizeJudge That( Size aSize, string aName )
        {
            SizeJudge result = new SizeJudge( aSize, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public SizeJudge That( SizeF aTargetSize )
        {
            return this.That( aTargetSize, string.Empty );
        }

        public SizeJudge That( SizeF aSize, string aName )
        {
            SizeJudge result = new SizeJudge( aSize, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public PointJudge That( Point aTargetPoint )
        {
            return That( aTargetPoint, string.Empty );
        }

        public PointJudge That( Point aPoint, string aname )
        {
            PointJudge result = new PointJudge( aPoint, aname );
            bindFailedInfoChanged( result );
            return result;
        }

        public PointJudge That( PointF aTargetPointF )
        {
            return That( aTargetPointF, string.Empty );
        }

        public PointJudge That( PointF aPoint, string aName )
        {
            PointJudge result = new PointJudge( aPoint, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public RectangleJudge That( Rectangle aTargetRectangle )
        {
            return That( aTargetRectangle, string.Empty );
        }

        public RectangleJudge That( Rectangle aRectangle, string aName )
        {
            RectangleJudge result = new RectangleJudge( aRectangle, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public RectangleJudge That( RectangleF aTargetRectangleF )
        {
            return That( aTargetRectangleF, string.Empty );
        }

        public RectangleJudge That( RectangleF aRectangleF, string aName )
        {
            RectangleJudge result = new RectangleJudge( aRectangleF, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// A typeof(...) argument resolves here rather than to the MemberInfo overload, because
        /// Type derives from MemberInfo and is the more specific match.
        /// </summary>
        public TypeJudge That( Type aTargetType )
        {
            return this.That( aTargetType, string.Empty );
        }

        public TypeJudge That( Type aType, string aName )
        {
            TypeJudge result = new TypeJudge( aType, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// Arrays resolve here ahead of the IEnumerable overload because Array is more specific, so
        /// an int[] gets an ArrayJudge.
        /// </summary>
        public ArrayJudge That( Array anArray )
        {
            return this.That( anArray, string.Empty );
        }

        public ArrayJudge That( Array anArray, string aName )
        {
            ArrayJudge result = new ArrayJudge( anArray, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// Any other enumerable, such as a List&lt;char&gt;, lands here and gets a general
        /// ListJudge. No overload takes IEnumerable&lt;char&gt;, so such a list is not judged
        /// character by character.
        /// </summary>
        public ListJudge That( System.Collections.IEnumerable aTargetList )
        {
            return this.That( aTargetList, string.Empty );
        }
        
        public ListJudge That( System.Collections.IEnumerable aTargetList, string aName )
        {
            ListJudge result = new ListJudge( aTargetList, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// FileInfo and DirectoryInfo both arrive here through their FileSystemInfo base class.
        /// </summary>
        public FileSystemInfoJudge That( FileSystemInfo aTargetInfo )
        {
            return That( aTargetInfo, string.Empty );
        }

        public FileSystemInfoJudge That( FileSystemInfo anInfo, string aName )
        {
            FileSystemInfoJudge result = new FileSystemInfoJudge( anInfo, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public ColorJudge That( Color aTargetColor )
        {
            return That( aTargetColor, string.Empty );
        }

        public ColorJudge That( Color aTargetColor, string aName )
        {
            ColorJudge result = new ColorJudge( aTargetColor, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        public BitmapJudge That( Bitmap aTargetBitmap )
        {
            return That( aTargetBitmap, string.Empty );
        }

        public BitmapJudge That( Bitmap aTargetBitmap, string aName )
        {
            BitmapJudge result = new BitmapJudge( aTargetBitmap, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// Members other than Type, such as a MethodInfo or PropertyInfo, resolve here.
        /// </summary>
        public MemberInfoJudge That( MemberInfo aTargetInfo )
        {
            return That( aTargetInfo, string.Empty );
        }

        public MemberInfoJudge That( MemberInfo aTargetInfo, string aName )
        {
            MemberInfoJudge result = new MemberInfoJudge( aTargetInfo, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// Takes object, so the judge is built through ListJudge's object constructor, which
        /// converts the value with ReflectUtility instead of enumerating it as an IEnumerable.
        /// </summary>
        public ListJudge ThatList( object aTargetObject )
        {
            return ThatList( aTargetObject, string.Empty );
        }

        public ListJudge ThatList( object aListObject, string aName )
        {
            ListJudge result = new ListJudge( aListObject, aName );
            bindFailedInfoChanged( result );
            return result;
        }

        /// <summary>
        /// Takes no target value, and the environment judge is bound through the second
        /// bindFailedInfoChanged overload.
        /// </summary>
        public EnvironmentInfoJudge ThatEnvironment()
        {
            EnvironmentInfoJudge result = new EnvironmentInfoJudge();
            bindFailedInfoChanged( result );
            return result;
        }
        private void bindFailedInfoChanged( ObjectJudge aJudge )
        {
            // The flag is set before the early return, so even a judge that gets no handler knows
            // that failure events are off.
            aJudge.AllowFailedInfoChangedEvent = this.AllowFailedEvent;
            if( !AllowFailedEvent )
            {
                return;
            }

            // Each bound judge gets its own handler, but every handler applies into the same
            // LastFailedInfo, which all judges created by this provider share.
            aJudge.FailedInfoChanged += delegate( object sender, JudgementFailedEventArgs e )
            {
                this.LastFailedInfo.Apply( e.FailedInfo );
                return;
            };
        }
        
        /// <summary>
        /// Repeats the ObjectJudge overload's steps for EnvironmentInfoJudge targets: the flag is
        /// set first, and a handler is attached only when events are allowed.
        /// </summary>
        private void bindFailedInfoChanged( EnvironmentInfoJudge aJudge )
        {
            aJudge.AllowFailedInfoChangedEvent = this.AllowFailedEvent;
            if( !AllowFailedEvent )
            {
                return;
            }

            aJudge.FailedInfoChanged += delegate( object sender, JudgementFailedEventArgs e )
            {
                this.LastFailedInfo.Apply( e.FailedInfo );
                return;
            };
        }
   }
}
