/*
 * An empty BaseHandler subclass and a serializable exception that carries only a message.
 */
using GEst.Common;

namespace DORVEZO.Server
{
	internal class EmailMessageHandler : BaseHandler
	{
	}

	[Serializable]
	public class EmailMessageException : Exception
	{
		public EmailMessageException(string Message) : base(Message)
		{
		}
	}


}
