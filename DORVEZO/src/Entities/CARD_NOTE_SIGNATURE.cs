/*
 * Describes a signature record as a FILE subtype with two string attributes, the signer's post and
 * name and the signer's speciality, plus one pointer to a REMOTE_SERVER_REQUEST_FILE. Every typed
 * property reads its field from the inherited Fields collection by the name held in the matching
 * constant, so a constant and its field name must stay equal. The two KernelGetObject overrides
 * return new CARD_NOTE_SIGNATURE instances, so objects the base builds through them keep this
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
	/// Подпись в карттах
	/// </summary>
	[Serializable()]
	public partial class CARD_NOTE_SIGNATURE : FILE
	{
		new public const string ObjectDescription = "Подписи медицинской документации";
		/// <summary>
		/// Entity name passed to the base by the public constructor; the new modifier hides any
		/// same-named member inherited from FILE when the class is used through this type.
		/// </summary>
		new public const string _Entity = "DORVEZO.CARD_NOTE_SIGNATURE";
		
		#region Атрибуты
		
		/// <summary>
		/// Должность и ФИО подписывающего
		/// </summary>
		public const string aPostFIO = "PostFIO";
		
		/// <summary>
		/// Специальность подписывающего
		/// </summary>
		public const string aSpeciality = "Speciality";
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaPostFIO = new StepString(aPostFIO);
		public static readonly StepString siaSpeciality = new StepString(aSpeciality);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Должность и ФИО подписывающего
		/// </summary>
		public StringField PostFIO { get { return (StringField)Fields[aPostFIO]; } }

		/// <summary>
		/// Специальность подписывающего
		/// </summary>
		public StringField Speciality { get { return (StringField)Fields[aSpeciality]; } }

		#endregion

		#region Указатели

		/// <summary>
		/// Указатель на запрошенный файл
		/// </summary>
		public const string pRemoteServerRequestFile = "RemoteServerRequestFile";

		
		#endregion
		
		#region StepString для указателей

		/// <summary>
		/// Записи SQL для указателей
		/// </summary>
		public static readonly StepString sipRemoteServerRequestFile = new StepString(pRemoteServerRequestFile);
		#endregion
		
		#region Свойства для указателей

		/// <summary>
		/// Запрошенный файл
		/// </summary>
		public REMOTE_SERVER_REQUEST_FILE RemoteServerRequestFile { 
			// A null field value casts to null; a value of another entity type throws
			// InvalidCastException.
			get { return (REMOTE_SERVER_REQUEST_FILE)Fields[pRemoteServerRequestFile].Value; }
			set { Fields[pRemoteServerRequestFile].Value = value; }
		}
		
		#endregion

		#region Методы

		/// Имя сущности в исходном коде
		public CARD_NOTE_SIGNATURE() : base(_Entity) { }
		protected CARD_NOTE_SIGNATURE(String DataName) : base(DataName) { }
		protected CARD_NOTE_SIGNATURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected CARD_NOTE_SIGNATURE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new CARD_NOTE_SIGNATURE(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// Reuses the current DataName rather than _Entity, so an object created under a
			// different DataName passes that name on to the new instance.
			return new CARD_NOTE_SIGNATURE(DataName);
		}
		#endregion
	}
}
