/*
 * Represents a file attached to a complaint as a FILE subtype with its own Guid identifier and a
 * pointer to the owning COMPLAINT. The ComplaintFileID and Complaint properties look up their
 * fields by the names in aComplaintFileID and pComplaint. The KernelGetObject overrides give the
 * base new COMPLAINT_FILE instances, so created and loaded objects keep this type.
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
	[Serializable()]
	public partial class COMPLAINT_FILE : FILE
	{
		new public const string ObjectDescription = "Прикрепленный к жалобе файл";
		/// <summary>
		/// Passed to the base by the public constructor as the entity name; the other constructors
		/// take the name or description from their caller instead.
		/// </summary>
		new public const string _Entity = "DORVEZO.COMPLAINT_FILE";
		
		#region Атрибуты
		
		/// <summary>
		/// Идентификатор файла
		/// </summary>
		public const string aComplaintFileID = "ComplaintFileID";
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaComplaintFileID = new StepString(aComplaintFileID);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Идентификатор файла
		/// </summary>
		public GuidField ComplaintFileID { get { return (GuidField)Fields[aComplaintFileID]; } }

		#endregion

		#region Указатели

		/// <summary>
		/// Указатель на жалобу
		/// </summary>
		public const string pComplaint = "Complaint";

		
		#endregion
		
		#region StepString для указателей

		/// <summary>
		/// Записи SQL для указателей
		/// </summary>
		public static readonly StepString sipComplaint = new StepString(pComplaint);
		#endregion
		
		#region Свойства для указателей

		/// <summary>
		/// Жалоба
		/// </summary>
		public COMPLAINT Complaint { 
			// Casting a null value gives null, so a file with no complaint set returns null here
			// rather than throwing.
			get { return (COMPLAINT)Fields[pComplaint].Value; }
			set { Fields[pComplaint].Value = value; }
		}
		
		#endregion

		#region Методы

		/// Имя сущности в исходном коде
		public COMPLAINT_FILE() : base(_Entity) { }
		protected COMPLAINT_FILE(String DataName) : base(DataName) { }
		protected COMPLAINT_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected COMPLAINT_FILE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Creates an instance bound to the given description, apartment and primary key value.
			return new COMPLAINT_FILE(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new COMPLAINT_FILE(DataName);
		}
		#endregion
	}
}
