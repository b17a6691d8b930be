using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region REMOTE_BRANCH_PICTURE_PREVIEW
	/// <summary>
	/// Превью картинки филиала.
	/// </summary>
	[Serializable()]
	public class REMOTE_BRANCH_PICTURE_PREVIEW : FILE
	{
		#region Имена атрибутов REMOTE_BRANCH_PICTURE_PREVIEW
		/// <summary>
		/// Attribute names are keys into Fields and must match the entity description.
		/// </summary>
		public const string aCreationDT = "CreationDT";
		#endregion

		#region Имена свойств REMOTE_BRANCH_PICTURE_PREVIEW
		/// <summary>
		/// The property name is the key of the reference field to REMOTE_BRANCH, the same key that
		/// REMOTE_BRANCH_PICTURE uses.
		/// </summary>
		public const string pRemoteBranch = "RemoteBranch";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Превью картинки филиала";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.REMOTE_BRANCH_PICTURE_PREVIEW";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public REMOTE_BRANCH_PICTURE_PREVIEW() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected REMOTE_BRANCH_PICTURE_PREVIEW(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected REMOTE_BRANCH_PICTURE_PREVIEW(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected REMOTE_BRANCH_PICTURE_PREVIEW(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new REMOTE_BRANCH_PICTURE_PREVIEW(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new REMOTE_BRANCH_PICTURE_PREVIEW(DataName);
		}
		#endregion Конструкторы объекта

		#region Свойства объекта
		public DateTimeField CreationDT
		{
			// This cast succeeds only while CreationDT is described as a date-time field. Nothing
			// in this class sets its value.
			get { return ((DateTimeField)(Fields[aCreationDT])); }
		}
		public REMOTE_BRANCH RemoteBranch
		{
			// The cast throws if the field holds an object of another entity type.
			get { return (REMOTE_BRANCH)Fields[pRemoteBranch].Value; }
			set { Fields[pRemoteBranch].Value = value; }
		}
		#endregion Свойства объекта

		#region Шаги
		/// <summary>
		/// Шаг для поля "CreationDT".
		/// </summary>
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		/// <summary>
		/// Шаг для свойства "RemoteBranch".
		/// </summary>
		public static readonly StepString sipRemoteBranch = new StepString(pRemoteBranch);
		#endregion Шаги
	}
	#endregion REMOTE_BRANCH_PICTURE_PREVIEW
}
