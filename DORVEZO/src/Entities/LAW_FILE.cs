using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region LAW_FILE
	/// <summary>
	/// Файл законодательного документа.
	/// </summary>
	[Serializable()]
	public class LAW_FILE : FILE
	{
		#region Имена атрибутов LAW_FILE
		/// <summary>
		/// Attribute names are keys into Fields. They must match the attribute names in the entity
		/// description, or the casts in the properties below fail at run time.
		/// </summary>
		public const string aName2 = "Name2";
		public const string aOrderNum = "OrderNum";
		#endregion

		#region Имена свойств LAW_FILE
		/// <summary>
		/// The property name is the key of the reference field. Its Value holds the linked
		/// LAW_CONTENT object.
		/// </summary>
		public const string pLawContent = "LawContent";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Файл законодательного документа";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.LAW_FILE";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public LAW_FILE() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected LAW_FILE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected LAW_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected LAW_FILE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			// objects read from the database keep their class.
			return new LAW_FILE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new LAW_FILE(DataName);
		}
		#endregion Конструкторы объекта
		
		#region Операции
		#endregion Операции

		#region Свойства объекта
		public StringField Name2
		{
			// This cast succeeds only while the described attribute stays a string field. OrderNum
			// below likewise needs an integer field.
			get { return ((StringField)(Fields[aName2])); }
		}
		public IntField OrderNum
		{
			get { return ((IntField)(Fields[aOrderNum])); }
		}
		public LAW_CONTENT LawContent
		{
			// The cast throws if the field holds an object of another entity type.
			get { return (LAW_CONTENT)Fields[pLawContent].Value; }
			set { Fields[pLawContent].Value = value; }
		}
		#endregion Свойства объекта

		#region Шаги
		/// <summary>
		/// Шаг для поля "Name2".
		/// </summary>
		public static readonly StepString siaName2 = new StepString(aName2);
		/// <summary>
		/// Шаг для поля "OrderNum".
		/// </summary>
		public static readonly StepString siaOrderNum = new StepString(aOrderNum);
		/// <summary>
		/// Шаг для свойства "LawContent".
		/// </summary>
		public static readonly StepString sipLawContent = new StepString(pLawContent);
		#endregion Шаги

		#region Методы
		/// <summary>
		/// Переопределенный метод "проверка объекта".
		/// </summary>
		/// <param name="context">Контекст, в котором производится валидация объекта.</param>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			//Сначала выполняем базовую атрибутную проверку
			var result = base.InternalValidate(context);
			// The checks below run only for new objects. An existing file is not re-checked for
			// name, extension or duplicates, even after a rename.
			if(!IsNew) return result;
			// A null name and an empty name both count as missing.
			if (Name.IsNull || Name.Value == String.Empty)
				result[this, siaName] = "Имя файла обязательное поле";
			else
			{
				// GetExtension takes the text from the last dot. For example, "act.pdf" gives
				// ".pdf" and "act" gives an empty string.
				string ext = System.IO.Path.GetExtension(Name.Value);
				// A name ending in a bare dot also counts as having no extension.
				if(String.IsNullOrEmpty(ext) || ext == ".")
					result[this, siaName] = "Файл должен иметь расширение";
				else
				{
					// Duplicates are looked up only among LAW_FILE rows, by exact Name. The same
					// name under another file entity is allowed.
					var query = new Query(_Entity, new Criterion(siaName, new ConstOperand(Name.Value)));
					// Any existing match rejects the new file.
					if(query.Run().Count > 0)
						result[this, siaName] = "Файл с таким именем уже существует";
				}
			}
			// The result also carries the errors from the base validation.
			return result;
		}

		/// <summary>
		/// Each new law document gets the next order number when it is initialized.
		/// </summary>
		protected override void Initialize()
		{
			// The number comes from the counter named "order_num_law_file" and is set before
			// base.Initialize runs. Renaming the counter starts a separate sequence from the
			// numbers already stored.
			OrderNum.Value = COMMON_GEN_NUMBERS.GenerateNumber(_Entity, "order_num_law_file");
			base.Initialize();
		}
		#endregion Методы
	}
	#endregion LAW_FILE
}
