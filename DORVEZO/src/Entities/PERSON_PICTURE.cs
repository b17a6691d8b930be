using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region PERSON_PICTURE
	/// <summary>
	/// Фото персоны филиала ЛПУ.
	/// </summary>
	[Serializable()]
	public class PERSON_PICTURE : FILE
	{
		#region Имена атрибутов PERSON_PICTURE
		/// <summary>
		/// Attribute names are keys into Fields and must match the entity description. StartX,
		/// StartY and PreviewSize are all integer fields.
		/// </summary>
		public const string aStartX = "StartX";
		public const string aStartY = "StartY";
		public const string aPreviewSize = "PreviewSize";
		#endregion

		#region Имена свойств PERSON_PICTURE
		/// <summary>
		/// The property name is the key of the reference field that links the photo to its
		/// PERSONNEL record. It is the same key that PERSONNEL_PREVIEW_PICTURE uses.
		/// </summary>
		public const string pPersonnel = "Personnel";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Фото персоны филиала ЛПУ";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.PERSON_PICTURE";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public PERSON_PICTURE() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected PERSON_PICTURE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected PERSON_PICTURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Конструктор, вызываемый при десериализации объекта.
		/// Конструктор обязателен, но может быть скрытым для прикладного
		/// программиста, поскольку предполагается, что он вызывается
		/// автоматически и прикладная программа его явно не использует.
		/// </summary>
		/// <param name="info">Информация, сохраненная в потоке при сериализации.</param>
		/// <param name="context">Контекст обращения к потоку.</param>
		protected PERSON_PICTURE(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Метод, создающий существующий объект по описанию объекта в скрипте, значениям ключевых полей и квартире, в которую будет загружен данный объект из БД.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		/// <returns></returns>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// The framework calls this to build a loaded object. It must return this exact type so
			// loaded objects keep their class.
			return new PERSON_PICTURE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new PERSON_PICTURE(DataName);
		}
		#endregion Конструкторы объекта

		#region Свойства объекта
		public IntField StartX
		{
			// This cast succeeds only while the attribute is described as an integer field. The
			// same holds for StartY and PreviewSize.
			get { return ((IntField)(Fields[aStartX])); }
		}
		public IntField StartY
		{
			get { return ((IntField)(Fields[aStartY])); }
		}
		public IntField PreviewSize
		{
			get { return ((IntField)(Fields[aPreviewSize])); }
		}
		public PERSONNEL Personnel
		{
			// The cast throws if the field holds an object of another entity type.
			get { return (PERSONNEL)Fields[pPersonnel].Value; }
			set { Fields[pPersonnel].Value = value; }
		}
		#endregion Свойства объекта

		#region Шаги
		/// <summary>
		/// Шаг для поля "StartX".
		/// </summary>
		public static readonly StepString siaStartX = new StepString(aStartX);
		/// <summary>
		/// Шаг для поля "StartY".
		/// </summary>
		public static readonly StepString siaStartY = new StepString(aStartY);
		/// <summary>
		/// Шаг для поля "PreviewSize".
		/// </summary>
		public static readonly StepString siaPreviewSize = new StepString(aPreviewSize);
		/// <summary>
		/// Шаг для свойства "Personnel".
		/// </summary>
		public static readonly StepString sipPersonnel = new StepString(pPersonnel);
		#endregion Шаги
	}
	#endregion PERSON_PICTURE
}
