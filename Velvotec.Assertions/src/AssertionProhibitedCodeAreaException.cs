/*
 * An exception type whose two constructors hand a message, and optionally a causing exception,
 * straight to System.Exception.
 */
namespace Velvotec.Assertions
{
	public class AssertionProhibitedCodeAreaException : System.Exception
	{
		public AssertionProhibitedCodeAreaException(string aMessage)
			: base(aMessage)
		{
		}

		/// <summary>
		/// Keeps the wrapped exception reachable through InnerException.
		/// </summary>
		public AssertionProhibitedCodeAreaException(string aMessage, System.Exception anInnerException)
			: base(aMessage, anInnerException)
		{
		}
	}
}
