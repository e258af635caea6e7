/*
 * A ServiceException subtype with no state or logic of its own. Each constructor hands its
 * arguments to the matching base constructor, and the three message/cause forms take no verbose
 * value, so they leave verbose TRUE.
 */
using System;
using System.Runtime.Serialization;

namespace com.intuit.services.fs.common.exception
{
	[Serializable]
	public class DomainException : ServiceException
	{
		private const long serialVersionUID = -9182827612851319444L;

		public DomainException(string message)
			: base(message)
		{
		}

		public DomainException(Exception cause)
			: base(cause)
		{
		}

		public DomainException(string message, Exception cause)
			: base(message, cause)
		{
		}

		protected DomainException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
