using System;

namespace Velvotec.Libraries.Runtimes.Remoting
{
	/// <summary>
	/// A text message passed between processes by .NET remoting: the receiving process marshals an
	/// instance, a sending process calls Send on its proxy, and RecivedMessage is raised in the
	/// receiving process (on a remoting thread).
	/// </summary>
	public class RemoteMessage : MarshalByRefObject
	{
		public event Action<string> RecivedMessage;

		public void Send(string aMessage)
		{
			Action<string> handler = RecivedMessage;
			if (handler != null) handler(aMessage);
		}

		/// <summary>
		/// No lease: the marshalled instance lives as long as its process. (Mono's lease manager
		/// ends a zero-time lease instead of keeping it for ever.)
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}
	}
}
