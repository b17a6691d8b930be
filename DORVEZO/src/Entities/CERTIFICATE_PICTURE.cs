/*
 * Represents a scanned picture of a certificate as a FILE subtype whose only added data is a
 * pointer to the REMOTE_LPU_CERTIFICATE it shows. The RemoteLpuCertificate property reads and
 * writes that pointer through the inherited Fields collection under the name in
 * pRemoteLpuCertificate. The KernelGetObject overrides hand the base new instances of this same
 * type.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using GEst.Json;
using GEst.Metadata;
using GEst.Exceptions;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Объект - Scan-копия сертификата ЛПУ
	/// </summary>
	[Serializable()]
	public partial class CERTIFICATE_PICTURE : FILE
	{
		new public const string ObjectDescription = "Картинка сертификата ЛПУ";
		new public const string _Entity = "DORVEZO.CERTIFICATE_PICTURE";
		

		#region Указатели

		/// <summary>
		/// Указатель на выданный сертификат
		/// </summary>
		public const string pRemoteLpuCertificate = "RemoteLpuCertificate";

		
		#endregion
		
		#region StepString для указателей

		/// <summary>
		/// Записи SQL для указателей
		/// </summary>
		public static readonly StepString sipRemoteLpuCertificate = new StepString(pRemoteLpuCertificate);
		#endregion
		
		#region Свойства для указателей

		/// <summary>
		/// Выданный сертификат
		/// </summary>
		public REMOTE_LPU_CERTIFICATE RemoteLpuCertificate { 
			// Returns null when no certificate is set; a stored value that is not a
			// REMOTE_LPU_CERTIFICATE makes the cast throw.
			get { return (REMOTE_LPU_CERTIFICATE)Fields[pRemoteLpuCertificate].Value; }
			set { Fields[pRemoteLpuCertificate].Value = value; }
		}
		
		#endregion

		#region Методы

		/// Имя сущности в исходном коде
		public CERTIFICATE_PICTURE() : base(_Entity) { }
		protected CERTIFICATE_PICTURE(String DataName) : base(DataName) { }
		protected CERTIFICATE_PICTURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected CERTIFICATE_PICTURE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Builds an instance bound to a description, apartment and primary key, so objects loaded
		/// through the base come back as CERTIFICATE_PICTURE.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CERTIFICATE_PICTURE(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new CERTIFICATE_PICTURE(DataName);
		}
		#endregion
	}
}
