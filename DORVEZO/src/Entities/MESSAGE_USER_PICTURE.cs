using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region MESSAGE_USER_PICTURE
	/// <summary>
	/// Картинка сообщения.
	/// </summary>
	[Serializable()]
	public class MESSAGE_USER_PICTURE : FILE
	{
		#region Имена атрибутов MESSAGE_USER_PICTURE
		/// <summary>
		/// Attribute names are keys into Fields and must match the entity description.
		/// </summary>
		public const string aNotImage = "NotImage";
		#endregion

		#region Имена свойств MESSAGE_USER_PICTURE
		/// <summary>
		/// The property name is the key of the reference field that links the picture to its
		/// USER_MESSAGE.
		/// </summary>
		public const string pUserMessage = "UserMessage";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Картинка сообщения";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.MESSAGE_USER_PICTURE";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public MESSAGE_USER_PICTURE() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected MESSAGE_USER_PICTURE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected MESSAGE_USER_PICTURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected MESSAGE_USER_PICTURE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new MESSAGE_USER_PICTURE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new MESSAGE_USER_PICTURE(DataName);
		}
		#endregion Конструкторы объекта
		
		#region Операции
		#endregion Операции

		#region Свойства объекта
		public BoolField NotImage
		{
			// This cast succeeds only while NotImage is described as a boolean field.
			get { return ((BoolField)(Fields[aNotImage])); }
		}
		public USER_MESSAGE UserMessage
		{
			// The cast throws if the field holds an object of another entity type.
			get { return (USER_MESSAGE)Fields[pUserMessage].Value; }
			set { Fields[pUserMessage].Value = value; }
		}
		#endregion Свойства объекта

		#region Шаги
		/// <summary>
		/// Шаг для поля "NotImage".
		/// </summary>
		public static readonly StepString siaNotImage = new StepString(aNotImage);
		/// <summary>
		/// Шаг для свойства "UserMessage".
		/// </summary>
		public static readonly StepString sipUserMessage = new StepString(pUserMessage);
		#endregion Шаги
	}
	#endregion MESSAGE_USER_PICTURE
}
