/*
 * Defines the school entity: a Guid key, identifiers and names as string fields, a reference to a
 * POLITICAL_DISTRICT, and two child collections, LpuSchools and PersonSchools. It adds no
 * behaviour beyond typed access, so every read and write goes straight through the Fields
 * collection inherited from DORVEZODataObject. The framework creates instances of this exact type
 * through the KernelGetObject overrides.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Data;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Data;
using GEst.Description;
using GEst.Expression;
using VCLib.Entities;
using VCLib.Common;

namespace DORVEZO.Entities
{
	[Serializable()]
	public class SCHOOL : DORVEZODataObject
	{
		#region Атрибуты строковые константы
		/// <summary>
		/// SchoolID is the only Guid field. INN, OKPO, KPP and UID are kept as strings, so leading
		/// zeros are preserved and this class applies no numeric check.
		/// </summary>
		public const string aSchoolID = "SchoolID";
		public const string aFullName = "FullName";
		public const string aUID = "UID";
		public const string aINN = "INN";
		public const string aName = "Name";
		public const string aOKPO = "OKPO";
		public const string aKPP = "KPP";
		public const string aAddressString = "AddressString";
		#endregion
		#region Выборы строковые константы
		#endregion
		#region Ссылки строковые константы
		public const string pPoliticalDistrict = "PoliticalDistrict";
		#endregion
		#region Коллекции строковые константы
		public const string cLpuSchools = "LpuSchools";
		public const string cPersonSchools = "PersonSchools";
		#endregion
		#region Данные объекта описания строковые константы
		public const string ObjectDescription = "Школа";
		#endregion
		public const string _Entity = "DORVEZO.SCHOOL";
		/// <summary>
		/// Объект типа Школа
		/// </summary>
		public SCHOOL()
			: base(_Entity)
		{
		}

		/// <summary>
		/// Создает объект изменяемым
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected SCHOOL(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		protected SCHOOL(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Создает объект(для десериализации)
		/// </summary>
		protected SCHOOL(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		/// <summary>
		/// Returns a SCHOOL built through the protected constructors, so objects the framework
		/// creates have this concrete type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new SCHOOL(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new SCHOOL(DataName);
		}
		#region Свойства доступа к атрибутам и командам
		public GEst.Common.Fields.GuidField SchoolID
		{
			get
			{
				return ((GEst.Common.Fields.GuidField)(Fields[aSchoolID]));
			}
		}
		public GEst.Common.Fields.StringField FullName
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aFullName]));
			}
		}
		public GEst.Common.Fields.StringField UID
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aUID]));
			}
		}
		public GEst.Common.Fields.StringField INN
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aINN]));
			}
		}
		public GEst.Common.Fields.StringField Name
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aName]));
			}
		}
		public GEst.Common.Fields.StringField OKPO
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aOKPO]));
			}
		}
		public GEst.Common.Fields.StringField KPP
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aKPP]));
			}
		}
		public GEst.Common.Fields.StringField AddressString
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aAddressString]));
			}
		}
		/// <summary>
		/// Typed reference that hides an inherited PoliticalDistrict member. The getter casts the
		/// stored object, and null passes through unchanged.
		/// </summary>
		public new POLITICAL_DISTRICT PoliticalDistrict
		{
			get
			{
				return ((POLITICAL_DISTRICT)(Fields[pPoliticalDistrict].Value));
			}
			set
			{
				Fields[pPoliticalDistrict].Value = value;
			}
		}
		/// <summary>
		/// Each collection is returned as the stored ChildList, so changes made through these
		/// properties act on the entity's own collections. PERSON_SCHOOL objects point to a SCHOOL
		/// through their School reference.
		/// </summary>
		public GEst.Common.Collections.ChildList LpuSchools
		{
			get
			{
				return ((GEst.Common.Collections.ChildList)(Fields[cLpuSchools]));
			}
		}
		public GEst.Common.Collections.ChildList PersonSchools
		{
			get
			{
				return ((GEst.Common.Collections.ChildList)(Fields[cPersonSchools]));
			}
		}
		#endregion
		#region Объекты для задания выражений
		/// <summary>
		/// Expression steps for every field above, for use in paths, sorting and validation keys.
		/// </summary>
		public static readonly StepString siaSchoolID = new StepString(aSchoolID);
		public static readonly StepString siaFullName = new StepString(aFullName);
		public static readonly StepString siaUID = new StepString(aUID);
		public static readonly StepString siaINN = new StepString(aINN);
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaOKPO = new StepString(aOKPO);
		public static readonly StepString siaKPP = new StepString(aKPP);
		public static readonly StepString siaAddressString = new StepString(aAddressString);
		public static readonly StepString sipPoliticalDistrict = new StepString(pPoliticalDistrict);
		public static readonly StepString sicLpuSchools = new StepString(cLpuSchools);
		public static readonly StepString sicPersonSchools = new StepString(cPersonSchools);
		#endregion
	}


}
