/*
 * Typed wrapper over one DORVEZO.RAJONRT record with a GUID key, a Name and a string Code, each
 * fetched from this.Fields by its constant key and cast to its field type. Unlike RAJON, it has no
 * region reference, no ActualStatus and no Initialize override, so this class sets no default
 * values on new instances.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// Район РТ
	/// </summary>
	[Serializable]
	public  class RAJONRT : DORVEZODataObject
	{
		/// <summary>
		/// Keys into this.Fields that must match the description's field names. Only the ID key is
		/// declared new.
		/// </summary>
		public new const string aRajonrtID="RajonrtID";
		public const string aName="Name";
		public const string aCode="Code";
        public new const string ObjectDescription = "Район РТ";
		public new const string _Entity = "DORVEZO.RAJONRT";

		

		/// <summary>
		/// Конструктор
		/// </summary>
		public RAJONRT():base("DORVEZO.RAJONRT"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected RAJONRT(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected RAJONRT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected RAJONRT(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Returns a RAJONRT, so instances created through this override expose Name and Code.
			return new RAJONRT(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Keeps this object's DataName for the new instance.
			return new RAJONRT(base.DataName);
		}

		public new GuidField RajonrtID
		{
			get
			{
				return (GuidField)this.Fields[aRajonrtID];
			}
		}

		public StringField Name
		{
			get
			{
				return (StringField)this.Fields[aName];
			}
		}

		public StringField Code
		{
			get
			{
				// Code is a StringField, so callers compare and sort it as text, not as a number.
				return (StringField)this.Fields[aCode];
			}
		}


		/// <summary>
		/// Built at type initialization, each wrapping the matching key string.
		/// </summary>
		public static readonly StepString siaRajonrtID=new StepString(aRajonrtID);
		public static readonly StepString siaName=new StepString(aName);
		public static readonly StepString siaCode=new StepString(aCode);

	}
}
