/*
 * Declares two link entities derived from PERSON_LINK. PERSON_LPU adds a card number, an LPU code
 * and a Registration choice. PERSON_SCHOOL adds a class number and letter plus a reference to
 * SCHOOL. Neither class overrides validation or initialisation. Each only maps field names to
 * typed accessors, wraps the names as StepString expression steps, and supplies factory overrides
 * that create instances of its own concrete type.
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

namespace DORVEZO.Entities
{
	/// <summary>
	/// Adds LPU-specific fields on top of PERSON_LINK. The constructors hand this class's entity
	/// name to the base.
	/// </summary>
	[Serializable()]
	public class PERSON_LPU : PERSON_LINK
	{
		#region Атрибуты строковые константы
		public const string aCardNumber = "CardNumber";
		public const string aLpuCode = "LpuCode";
		#endregion
		#region Выборы строковые константы
		/// <summary>
		/// A choice field stored as an integer. Its allowed values are listed in _Registration
		/// below.
		/// </summary>
		public const string chRegistration = "Registration";
		#endregion
		#region Ссылки строковые константы
		#endregion
		#region Коллекции строковые константы
		#endregion
		#region Данные объекта описания строковые константы
		public const string ObjectDescription = "Связка персоны с ЛПУ";
		#endregion
		public const string _Entity = "DORVEZO.PERSON_LPU";
		/// <summary>
		/// Объект типа Связка персоны с ЛПУ
		/// </summary>
		public PERSON_LPU()
			: base(_Entity)
		{
		}

		/// <summary>
		/// Создает объект изменяемым
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected PERSON_LPU(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		protected PERSON_LPU(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Создает объект(для десериализации)
		/// </summary>
		protected PERSON_LPU(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PERSON_LPU(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new PERSON_LPU(DataName);
		}
		#region Свойства доступа к атрибутам и командам
		/// <summary>
		/// Both accessors cast the stored field. If the field was described with another type,
		/// reading the property throws InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.StringField CardNumber
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aCardNumber]));
			}
		}
		public GEst.Common.Fields.StringField LpuCode
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aLpuCode]));
			}
		}
		public GEst.Common.Fields.ChoiceField Registration
		{
			get
			{
				return ((GEst.Common.Fields.ChoiceField)(Fields[chRegistration]));
			}
		}
		#endregion
		#region Объекты для задания выражений
		public static readonly StepString siaCardNumber = new StepString(aCardNumber);
		public static readonly StepString siaLpuCode = new StepString(aLpuCode);
		public static readonly StepString sichRegistration = new StepString(chRegistration);
		#endregion
		#region Константы выборов
		/// <summary>
		/// Registration values: 0 unknown, 1 first time, 2 repeat.
		/// </summary>
		public static class _Registration
		{
			/// <summary>
			/// Неизвестно
			/// </summary>
			public const int _0 = 0;
			/// <summary>
			/// Впервые
			/// </summary>
			public const int _1 = 1;
			/// <summary>
			/// Повторно
			/// </summary>
			public const int _2 = 2;
		}
		#endregion
	}


	/// <summary>
	/// Second link entity in this file, with its own entity name DORVEZO.PERSON_SCHOOL. It follows
	/// the same constructor and factory pattern as PERSON_LPU.
	/// </summary>
	[Serializable()]
	public class PERSON_SCHOOL : PERSON_LINK
	{
		#region Атрибуты строковые константы
		public const string aClassNumber = "ClassNumber";
		public const string aClassLetter = "ClassLetter";
		#endregion
		#region Выборы строковые константы
		#endregion
		#region Ссылки строковые константы
		public const string pSchool = "School";
		#endregion
		#region Коллекции строковые константы
		#endregion
		#region Данные объекта описания строковые константы
		public const string ObjectDescription = "Связка персоны со школой";
		#endregion
		public const string _Entity = "DORVEZO.PERSON_SCHOOL";
		/// <summary>
		/// Объект типа Связка персоны со школой
		/// </summary>
		public PERSON_SCHOOL()
			: base(_Entity)
		{
		}

		/// <summary>
		/// Создает объект изменяемым
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected PERSON_SCHOOL(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		protected PERSON_SCHOOL(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Создает объект(для десериализации)
		/// </summary>
		protected PERSON_SCHOOL(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new PERSON_SCHOOL(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new PERSON_SCHOOL(DataName);
		}
		#region Свойства доступа к атрибутам и командам
		/// <summary>
		/// ClassNumber is an integer field and ClassLetter a string, so a class such as 5B is
		/// stored as 5 and B.
		/// </summary>
		public GEst.Common.Fields.IntField ClassNumber
		{
			get
			{
				return ((GEst.Common.Fields.IntField)(Fields[aClassNumber]));
			}
		}
		public GEst.Common.Fields.StringField ClassLetter
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aClassLetter]));
			}
		}
		/// <summary>
		/// Typed reference to a SCHOOL that hides an inherited School member. The getter casts the
		/// stored value and returns null when nothing is set. The setter stores the given object in
		/// the field.
		/// </summary>
		public new SCHOOL School
		{
			get
			{
				return ((SCHOOL)(Fields[pSchool].Value));
			}
			set
			{
				Fields[pSchool].Value = value;
			}
		}
		#endregion
		#region Объекты для задания выражений
		public static readonly StepString siaClassNumber = new StepString(aClassNumber);
		public static readonly StepString siaClassLetter = new StepString(aClassLetter);
		public static readonly StepString sipSchool = new StepString(pSchool);
		#endregion
	}


}
