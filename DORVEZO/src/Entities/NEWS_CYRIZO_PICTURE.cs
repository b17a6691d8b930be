using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region NEWS_CYRIZO_PICTURE
	/// <summary>
	/// Картинка для новости Cyrizo.
	/// </summary>
	[Serializable()]
	public class NEWS_CYRIZO_PICTURE : FILE
	{
		#region Имена свойств NEWS_CYRIZO_PICTURE
		/// <summary>
		/// The property name is the key of the reference field that links the picture to its
		/// NEWS_CYRIZO item.
		/// </summary>
		public const string pNewsCyrizo = "NewsCyrizo";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Картинка для новости Cyrizo";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.NEWS_CYRIZO_PICTURE";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public NEWS_CYRIZO_PICTURE() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected NEWS_CYRIZO_PICTURE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected NEWS_CYRIZO_PICTURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected NEWS_CYRIZO_PICTURE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new NEWS_CYRIZO_PICTURE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new NEWS_CYRIZO_PICTURE(DataName);
		}
		#endregion Конструкторы объекта
		
		#region Операции
		#endregion Операции

		#region Свойства объекта
		public NEWS_CYRIZO NewsCyrizo
		{
			// The cast throws if the field holds an object of another entity type.
			get { return (NEWS_CYRIZO)Fields[pNewsCyrizo].Value; }
			set { Fields[pNewsCyrizo].Value = value; }
		}
		#endregion Свойства объекта

		#region Методы
		/// <summary>
		/// Шаг для свойства "NewsCyrizo".
		/// </summary>
		public static readonly StepString sipNewsCyrizo = new StepString(pNewsCyrizo);
		#endregion Методы
	}
	#endregion NEWS_CYRIZO_PICTURE
}
