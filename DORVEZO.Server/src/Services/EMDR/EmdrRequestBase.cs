/*
 * Base for request messages that adds a signature and an IsSemd flag after each derived request's
 * own elements (orders 100 and 101).
 */
using System.Xml.Serialization;

namespace DORVEZO.Server.Services.EMDR
{
	public class EmdrRequestBase
	{
		private byte[] RequestSignatureField;

		private bool isSemd;

		private bool isSemdSpecified;

		[XmlElement(Order = 100)]
		public byte[] RequestSignature
		{
			get
			{
				return RequestSignatureField;
			}
			set
			{
				RequestSignatureField = value;
			}
		}

		[XmlElement(Order = 101)]
		public bool IsSemd
		{
			get
			{
				return isSemd;
			}
			set
			{
				isSemd = value;
			}
		}

		/// <summary>
		/// XmlSerializer writes IsSemd only when this is true, so IsSemd is left out unless this is
		/// set.
		/// </summary>
		[XmlIgnore]
		public bool IsSemdSpecified
		{
			get
			{
				return isSemdSpecified;
			}
			set
			{
				isSemdSpecified = value;
			}
		}
	}
}
