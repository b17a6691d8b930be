using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region REMOTE_LPU_PICTURE
	/// <summary>
	/// Картинка ЛПУ.
	/// </summary>
	[Serializable()]
	public class REMOTE_LPU_PICTURE : FILE
	{
		#region Имена свойств REMOTE_LPU_PICTURE
		/// <summary>
		/// The property name is the key of the reference field that links the picture to its
		/// REMOTE_LPU.
		/// </summary>
		public const string pRemoteLpu = "RemoteLpu";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Картинка ЛПУ";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.REMOTE_LPU_PICTURE";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public REMOTE_LPU_PICTURE() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected REMOTE_LPU_PICTURE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected REMOTE_LPU_PICTURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected REMOTE_LPU_PICTURE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new REMOTE_LPU_PICTURE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new REMOTE_LPU_PICTURE(DataName);
		}
		#endregion Конструкторы объекта

		#region Свойства объекта
		public REMOTE_LPU RemoteLpu
		{
			// The cast throws if the field holds an object of another entity type.
			get { return (REMOTE_LPU)Fields[pRemoteLpu].Value; }
			set { Fields[pRemoteLpu].Value = value; }
		}
		#endregion Свойства объекта

		#region Шаги
		/// <summary>
		/// Шаг для свойства "RemoteLpu".
		/// </summary>
		public static readonly StepString sipRemoteLpu = new StepString(pRemoteLpu);
		#endregion Шаги
	}
	#endregion REMOTE_LPU_PICTURE
}
