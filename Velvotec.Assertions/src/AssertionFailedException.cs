using System;

namespace Velvotec.Assertions
{
	/// <summary>
	/// An exception that is thrown when an assertion has failed, hence the name.
	/// </summary>
	public class AssertionFailedException : Exception
	{
		#region Constructors
		
		/// <summary>
		/// Constructs a new instance of this class.
		/// </summary>
		/// <param name="aMessage">
		/// A message describing why this exception was deliberately thrown.
		/// </param>
		public AssertionFailedException( string aMessage ) : base(aMessage) { }
		
		/// <summary>
		/// Constructs a new instance of this class.
		/// </summary>
		/// <param name="aMessage">
		/// A message describing why this exception was deliberately thrown.
		/// </param>
		/// <param name="anInnerException">
		/// The exception that gets wrapped by a new instance of this class.
		/// </param>
		public AssertionFailedException( string aMessage, Exception anInnerException )
		: base( aMessage, anInnerException ) { }
		
		/// <summary>
		/// Constructs a new instance of this class.
		/// </summary>
		/// <param name="anInfo">
		/// The serialized representation of this exception.
		/// </param>
		/// <param name="aContext">
		/// Streaming context for the serialized exception.
		/// </param>
		public AssertionFailedException( System.Runtime.Serialization.SerializationInfo anInfo, System.Runtime.Serialization.StreamingContext aContext )
		: base( anInfo, aContext ) { }
		
		#endregion
	}
}
