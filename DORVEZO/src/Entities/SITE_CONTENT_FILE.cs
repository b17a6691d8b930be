using System;
using System.Text.RegularExpressions;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

using VCLib.Entities;

namespace DORVEZO.Entities
{
	#region SITE_CONTENT_FILE
	/// <summary>
	/// Контент-файл.
	/// </summary>
	[Serializable()]
	public class SITE_CONTENT_FILE : FILE
	{
		#region Имена Choice атрибутов SITE_CONTENT_FILE
		/// <summary>
		/// This Choice attribute takes the integer codes listed in _ContentType.
		/// </summary>
		public const string chContentType = "ContentType";
		#endregion

		#region Имена свойств SITE_CONTENT_FILE
		/// <summary>
		/// These property names are the keys of the reference fields to REMOTE_LPU and SITE_REGION.
		/// </summary>
		public const string pRemoteLpu = "RemoteLpu";
		public const string pSiteRegion = "SiteRegion";
		#endregion

		/// <summary>
		/// Описание сущности.
		/// </summary>
		public const string ObjectDescription = @"Контент-файл";
		
		/// <summary>
		/// Имя сущности.
		/// </summary>
		public const string _Entity = @"DORVEZO.SITE_CONTENT_FILE";

		/// <summary>
		/// These flags are not stored fields. The caller sets them before validation to make the
		/// matching reference required. Both default to false, so by default neither reference is
		/// required.
		/// </summary>
		public bool SiteRegionRequired;
		public bool RemoteLpuRequired;

		/// <summary>
		/// Конструктор.
		/// </summary>
		public SITE_CONTENT_FILE() : base(_Entity)
		{
		}

		#region Конструкторы объекта
		/// <summary>
		/// Конструктор.
		/// </summary>
		/// <param name="DataName">Имя данных в квартире.</param>
		protected SITE_CONTENT_FILE(string DataName) : base(DataName)
		{
		}
		/// <summary>
		/// Конструктор, создающий существующий объект.
		/// </summary>
		/// <param name="od">Описание объекта.</param>
		/// <param name="apartment">Квартира.</param>
		/// <param name="pkValue">Первичный ключ.</param>
		protected SITE_CONTENT_FILE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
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
		protected SITE_CONTENT_FILE(SerializationInfo info, StreamingContext context) : base(info, context)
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
			return new SITE_CONTENT_FILE(od, apartment, pkValue);
		}
		/// <summary>
		/// Метод, создающий новый объект по описанию объекта в скрипте.
		/// </summary>
		/// <returns></returns>
		protected override BaseObject KernelGetObject()
		{
			// Builds a new instance under the same DataName as this one.
			return new SITE_CONTENT_FILE(DataName);
		}
		#endregion Конструкторы объекта
		
		#region Индентификаторы Choice атрибутов SITE_CONTENT_FILE
		/// <summary>
		/// These are the codes allowed for ContentType. Initialize sets new files to _0.
		/// </summary>
		public static class _ContentType
		{
		    public const int _0 = 0;
		    public const int _1 = 1;
		}
		#endregion

		#region Операции
		#endregion Операции

		#region Свойства объекта
		public ChoiceField ContentType
		{
			// This cast succeeds only while ContentType is described as a Choice field.
			get { return ((ChoiceField)(Fields[chContentType])); }
		}
		public REMOTE_LPU RemoteLpu
		{
			// The cast throws if the field holds an object of another entity type. The same holds
			// for SiteRegion.
			get { return (REMOTE_LPU)Fields[pRemoteLpu].Value; }
			set { Fields[pRemoteLpu].Value = value; }
		}
		public SITE_REGION SiteRegion
		{
			get { return (SITE_REGION)Fields[pSiteRegion].Value; }
			set { Fields[pSiteRegion].Value = value; }
		}
		#endregion Свойства объекта

		#region Методы
		/// <summary>
		/// Шаг для поля "ContentType".
		/// </summary>
		public static readonly StepString sichContentType = new StepString(chContentType);
		/// <summary>
		/// Шаг для свойства "RemoteLpu".
		/// </summary>
		public static readonly StepString sipRemoteLpu = new StepString(pRemoteLpu);
		/// <summary>
		/// Шаг для свойства "SiteRegion".
		/// </summary>
		public static readonly StepString sipSiteRegion = new StepString(pSiteRegion);
		/// <summary>
		/// Переопределенный метод "проверка объекта".
		/// </summary>
		/// <param name="context">Контекст, в котором производится валидация объекта.</param>
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			//Сначала выполняем базовую атрибутную проверку
			var result = base.InternalValidate(context);

			// The base name may use Latin or Cyrillic letters, digits, underscore and hyphen. It
			// may be followed by one extension of 1 to 4 Latin letters or digits. For example,
			// "отчёт_2-1.pdf" matches, but "a.b.c" and "file.jpeg5" do not.
			var regex = new Regex(@"^[0-9a-zA-Za-яА-ЯёЁ_\-]+(\.[0-9a-zA-Z]{1,4})?$");

			// Unlike the other file entities, this check runs for both new and existing files.
			if (!regex.IsMatch(Name.Value ?? string.Empty))
				result[this, siaName] = "Неверное имя файла. Имя может содержать только латинские, кириллические, _, -, . символы.";

			if(!string.IsNullOrEmpty(Name.Value))
			{
				// The duplicate check runs for a new file or a changed name. An existing file
				// whose name is unchanged is not re-checked.
				if (IsNew || Name.WasEdited) //проверки только для нового документа либо для измененного
				{	//ищем объекты с таким именем
					var criterionExists = new CriterionExists {EntityName = _Entity};
					var criteria = new Criteria();
					criteria.Add(new Criterion(siaName, new ConstOperand(Name.Value)));
					// The true flag appears to negate this criterion, so the file's own row (same
					// FileID) is left out and it does not count itself as a duplicate.
					criteria.Add(new Criterion(siaFileID, new ConstOperand(this.FileID.Value), true));
					criterionExists.Condition = criteria;
					// The query counts matching rows rather than loading them. Cell [0, 0] holds
					// that count.
					var queryCount = new QueryValue { EntityName = criterionExists.EntityName, Value = new Count(), Condition = criterionExists };
					if ((((int)queryCount.Run()[0, 0])) > 0) //если есть - выдать ошибку
						result[this, siaName] = "Файл с таким именем уже существует!";
				}
			}

			// This check applies only when the caller has set SiteRegionRequired.
			if(SiteRegionRequired && SiteRegion == null)
			{
				result[this, sipSiteRegion] = "Необходимо выбрать регион!";
			}

			// This check applies only when the caller has set RemoteLpuRequired.
			if(RemoteLpuRequired && RemoteLpu == null)
			{
				result[this, sipRemoteLpu] = "Необходимо выбрать ЛПУ!";
			}

			// All failed checks are reported together, each one keyed to its own field.
			return result;
		}

		protected override void Initialize()
		{
			// Every new content file starts with content type code 0, set before base.Initialize
			// runs.
			ContentType.Value = _ContentType._0;
			base.Initialize();
		}
		#endregion Методы
	}
	#endregion SITE_CONTENT_FILE
}
