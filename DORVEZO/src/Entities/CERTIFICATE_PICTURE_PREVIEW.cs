/*
 * Represents a reduced preview of a certificate scan as a FILE subtype carrying a creation date
 * and a pointer to the REMOTE_LPU_CERTIFICATE it belongs to. It uses the same pointer name as
 * CERTIFICATE_PICTURE, so both kinds of file link to a certificate through one field name. Typed
 * properties fetch fields from the inherited Fields collection by constant name, and the
 * KernelGetObject overrides return new instances of this type.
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
	/// Объект - Превью scan-копии сертификата ЛПУ
	/// </summary>
	[Serializable()]
	public partial class CERTIFICATE_PICTURE_PREVIEW : FILE
	{
		new public const string ObjectDescription = "Превью картинки сертификата ЛПУ";
		/// <summary>
		/// This class has no Initialize override, so unlike the dialog and message entities it sets
		/// no default for CreationDT.
		/// </summary>
		new public const string _Entity = "DORVEZO.CERTIFICATE_PICTURE_PREVIEW";
		
		#region Атрибуты
		
		/// <summary>
		/// Дата создания
		/// </summary>
		public const string aCreationDT = "CreationDT";
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Дата создания
		/// </summary>
		public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }

		#endregion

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
			// A null field value yields null; any other stored type throws InvalidCastException on
			// the cast.
			get { return (REMOTE_LPU_CERTIFICATE)Fields[pRemoteLpuCertificate].Value; }
			set { Fields[pRemoteLpuCertificate].Value = value; }
		}
		
		#endregion

		#region Методы

		/// Имя сущности в исходном коде
		public CERTIFICATE_PICTURE_PREVIEW() : base(_Entity) { }
		protected CERTIFICATE_PICTURE_PREVIEW(String DataName) : base(DataName) { }
		protected CERTIFICATE_PICTURE_PREVIEW(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected CERTIFICATE_PICTURE_PREVIEW(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CERTIFICATE_PICTURE_PREVIEW(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// Keeps the current DataName, so the new instance carries the same entity name as this
			// one.
			return new CERTIFICATE_PICTURE_PREVIEW(DataName);
		}
		#endregion
	}
}
