using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region REMOTE_SERVER_REQUEST_FILE
	/// <summary>
	/// Файл справки.
	/// </summary>
	[Serializable()]
	public class REMOTE_SERVER_REQUEST_FILE : FILE
	{
		#region Имена атрибутов REMOTE_SERVER_REQUEST_FILE
		/// <summary>
		/// Attribute names are keys into Fields and must match the entity description.
		/// </summary>
		public const string aIsSign = "IsSign";
		#endregion

		#region Имена свойств REMOTE_SERVER_REQUEST_FILE
		/// <summary>
		/// The property name is the key of the reference field that links the file to its
		/// LPU_REQUEST.
		/// </summary>
		public const string pLpuRequest = "LpuRequest";
		#endregion

		#region Имена детейлов REMOTE_SERVER_REQUEST_FILE
		/// <summary>
		/// The detail name is the key of a child collection. It must match the detail name in the
		/// entity description.
		/// </summary>
		public const string cCardNoteSignatures = "CardNoteSignatures";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Файл справки";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.REMOTE_SERVER_REQUEST_FILE";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public REMOTE_SERVER_REQUEST_FILE() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected REMOTE_SERVER_REQUEST_FILE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected REMOTE_SERVER_REQUEST_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected REMOTE_SERVER_REQUEST_FILE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new REMOTE_SERVER_REQUEST_FILE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new REMOTE_SERVER_REQUEST_FILE(DataName);
		}
		#endregion Конструкторы объекта

		#region Свойства объекта
		public BoolField IsSign
		{
			// This cast succeeds only while IsSign is described as a boolean field.
			get { return ((BoolField)(Fields[aIsSign])); }
		}
		public LPU_REQUEST LpuRequest
		{
			// The cast throws if the field holds an object of another entity type.
			get { return (LPU_REQUEST)Fields[pLpuRequest].Value; }
			set { Fields[pLpuRequest].Value = value; }
		}
		public ChildList CardNoteSignatures
		{
			// The child records are reached through the field itself, so no separate load call
			// appears here.
			get { return ((ChildList)(Fields[cCardNoteSignatures])); }
		}
		#endregion Свойства объекта

		#region Шаги
		/// <summary>
		/// Шаг для поля "IsSign".
		/// </summary>
		public static readonly StepString siaIsSign = new StepString(aIsSign);
		/// <summary>
		/// Шаг для свойства "LpuRequest".
		/// </summary>
		public static readonly StepString sipLpuRequest = new StepString(pLpuRequest);
		/// <summary>
		/// Шаг для детейла "CardNoteSignatures".
		/// </summary>
		public static readonly StepString sicCardNoteSignatures = new StepString(cCardNoteSignatures);
		#endregion Шаги
	}
	#endregion REMOTE_SERVER_REQUEST_FILE
}
