using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region PERSONNEL_PREVIEW_PICTURE
	/// <summary>
	/// Превью фото персоны.
	/// </summary>
	[Serializable()]
	public class PERSONNEL_PREVIEW_PICTURE : FILE
	{
		#region Имена свойств PERSONNEL_PREVIEW_PICTURE
		/// <summary>
		/// The property name is the key of the reference field that links the preview to its
		/// PERSONNEL record.
		/// </summary>
		public const string pPersonnel = "Personnel";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Превью фото персоны";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.PERSONNEL_PREVIEW_PICTURE";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public PERSONNEL_PREVIEW_PICTURE() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected PERSONNEL_PREVIEW_PICTURE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected PERSONNEL_PREVIEW_PICTURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected PERSONNEL_PREVIEW_PICTURE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new PERSONNEL_PREVIEW_PICTURE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new PERSONNEL_PREVIEW_PICTURE(DataName);
		}
		#endregion Конструкторы объекта

		#region Свойства объекта
		public PERSONNEL Personnel
		{
			// The cast throws if the field holds an object of another entity type.
			get { return (PERSONNEL)Fields[pPersonnel].Value; }
			set { Fields[pPersonnel].Value = value; }
		}
		#endregion Свойства объекта

		#region Шаги
		/// <summary>
		/// Шаг для свойства "Personnel".
		/// </summary>
		public static readonly StepString sipPersonnel = new StepString(pPersonnel);
		#endregion Шаги
	}
	#endregion PERSONNEL_PREVIEW_PICTURE
}
