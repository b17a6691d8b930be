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
	#region SERVICE_PAY_DOC
	/// <summary>
	/// Платные услуги.
	/// </summary>
	[Serializable()]
	public class SERVICE_PAY_DOC : FILE
	{
		#region Имена атрибутов SERVICE_PAY_DOC
		/// <summary>
		/// Attribute names are keys into Fields and must match the entity description.
		/// </summary>
		public const string aOrderNum = "OrderNum";
		public const string aName2 = "Name2";
		#endregion

		#region Имена свойств SERVICE_PAY_DOC
		/// <summary>
		/// The property name is the key of the reference field that links the document to its
		/// REMOTE_BRANCH.
		/// </summary>
		public const string pRemoteBranch = "RemoteBranch";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Платные услуги";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.SERVICE_PAY_DOC";
		
		/// <summary>
		/// Конструктор.
		/// </summary>
		public SERVICE_PAY_DOC() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected SERVICE_PAY_DOC(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected SERVICE_PAY_DOC(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected SERVICE_PAY_DOC(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new SERVICE_PAY_DOC(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new SERVICE_PAY_DOC(DataName);
		}
		#endregion Конструкторы объекта
		
		#region Операции
		#endregion Операции

		#region Свойства объекта
		public IntField OrderNum
		{
			// This cast succeeds only while OrderNum is described as an integer field.
			get { return ((IntField)(Fields[aOrderNum])); }
		}
		public StringField Name2
		{
			get { return ((StringField)(Fields[aName2])); }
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
		/// Шаг для поля "OrderNum".
		/// </summary>
		public static readonly StepString siaOrderNum = new StepString(aOrderNum);
		/// <summary>
		/// Шаг для поля "Name2".
		/// </summary>
		public static readonly StepString siaName2 = new StepString(aName2);
		/// <summary>
		/// Шаг для свойства "RemoteBranch".
		/// </summary>
		public static readonly StepString sipRemoteBranch = new StepString(pRemoteBranch);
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
			// The checks below run only for new objects. An existing document is not re-checked
			// after a rename.
			if(!IsNew) return result;
			// A null name and an empty name both count as missing.
			if (Name.IsNull || Name.Value == String.Empty)
				result[this, siaName] = "Имя файла обязательное поле";
			else
			{
				// GetExtension takes the text from the last dot. For example, "price.docx" gives
				// ".docx" and "price" gives an empty string.
				string ext = System.IO.Path.GetExtension(Name.Value);
				// A name ending in a bare dot also counts as having no extension.
				if(String.IsNullOrEmpty(ext) || ext == ".")
					result[this, siaName] = "Файл должен иметь расширение";
				else
				{
					// Duplicates are looked up only among SERVICE_PAY_DOC rows, by exact Name. The
					// same name under LAW_FILE does not conflict.
					var query = new Query(_Entity, new Criterion(siaName, new ConstOperand(Name.Value)));
					// Any existing match rejects the new document.
					if(query.Run().Count > 0)
						result[this, siaName] = "Файл с таким именем уже существует";
				}
			}
			// The result also carries the errors from the base validation.
			return result;
		}

		/// <summary>
		/// Each new paid-service document gets the next order number when it is initialized.
		/// </summary>
		protected override void Initialize()
		{
			// The number comes from the counter named "order_num_service_doc", which is separate
			// from the law-file counter. It is set before base.Initialize runs.
			OrderNum.Value = COMMON_GEN_NUMBERS.GenerateNumber(_Entity, "order_num_service_doc");
			base.Initialize();
		}
		#endregion Методы
	}
	#endregion SERVICE_PAY_DOC
}
