/*
 * Defines the questionnaire entity as a typed wrapper over the framework's Fields collection. Each
 * string constant names a field, each property casts that field to its concrete field type, and
 * each StepString wraps the same name for expression paths and error keys. Initialize gives a new
 * object a generated number, a default type and its flags. Validation rejects a questionnaire that
 * has no questions, or whose question numbers, once sorted, do not run 1, 2, 3 with no gaps or
 * repeats. Callers get instances through GetInstance, either from BaseObject or from a given
 * Apartment.
 */
using System;
using System.Runtime.Serialization;
using System.IO;

using GEst;
using GEst.Common;
using GEst.Common.Data;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Data;
using GEst.Description;
using GEst.Erz.Common;
using GEst.EventArguments;
using GEst.Expression;
using DORVEZO.Entities;
using VCLib.Entities;

namespace DORVEZO.Entities
{
	[Serializable()]
	public class ANKETA : DORVEZODataObject
	{
		#region Атрибуты строковые константы
		/// <summary>
		/// Field names used as keys into Fields. The StepString wrappers below are built from these
		/// same names, so renaming one changes both kinds of access.
		/// </summary>
		public const string aName = "Name";
		public const string aFormula = "Formula";
		public const string aBody = "Body";
		public const string aDateCreation = "DateCreation";
		public const string aAutor = "Autor";
		public const string aLogistic = "Logistic";
		public const string aNumber = "Number";
		public const string aOnlyForAuthUsers = "OnlyForAuthUsers";
		public const string aEnableForDeletedAttachment = "EnableForDeletedAttachment";
		public const string aAttachmentTTL = "AttachmentTTL";
		public const string aCountVote = "CountVote";
		public const string aAnketaID = "AnketaID";
		public const string aVisible = "Visible";
		public const string aIsModerated = "IsModerated";
		#endregion
		#region Выборы строковые константы
		public const string chAnketaType = "AnketaType";
		#endregion
		#region Ссылки строковые константы
		public const string pEntities = "Entities";
		#endregion
		#region Коллекции строковые константы
		public const string cAnketaQuestions = "AnketaQuestions";
		public const string cAnketaResultDescriptions = "AnketaResultDescriptions";
		public const string cCommentators = "Commentators";
		public const string cAnketaQuestionGroups = "AnketaQuestionGroups";
		public const string cAnketaSiteRegionLinks = "AnketaSiteRegionLinks";
		public const string cMedicalServiceAnketas = "MedicalServiceAnketas";
		#endregion
		#region Данные объекта описания строковые константы
		public const string ObjectDescription = "Сущность Анкета";
		#endregion
		/// <summary>
		/// Entity name passed to the base constructor, to both GetInstance overloads and to
		/// GenerateNumber. It binds this class to its description.
		/// </summary>
		public const string _Entity = "DORVEZO.ANKETA";
		/// <summary>
		/// Объект типа Анкета
		/// </summary>
		public ANKETA()
			: base(_Entity)
		{
		}

		/// <summary>
		/// Создает объект изменяемым
		/// </summary>
		/// <param name="DataName">Имя сущности</param>
		protected ANKETA(string DataName)
			: base(DataName)
		{
		}

		/// <summary>
		/// Создает объект
		/// </summary>
		/// <param name="od">Описание объекта</param>
		protected ANKETA(IObjectDescription od, Apartment apartment, object pkValue)
			: base(od, apartment, pkValue)
		{
		}
		/// <summary>
		/// Создает объект(для десериализации)
		/// </summary>
		protected ANKETA(SerializationInfo info, StreamingContext context): base(info, context)
		{
		}

		/// <summary>
		/// Factory overrides that return a new ANKETA through the protected constructors. One is
		/// bound to a description, apartment and key, the other to the entity name.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new ANKETA(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new ANKETA(DataName);
		}
		#region Свойства доступа к атрибутам и командам
		/// <summary>
		/// Each accessor indexes Fields by its name constant and casts the result to the field
		/// type. If the field was described with a different type, reading the property throws
		/// InvalidCastException.
		/// </summary>
		public GEst.Common.Fields.StringField Name
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aName]));
			}
		}
		public GEst.Common.Fields.StringField Formula
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aFormula]));
			}
		}
		public GEst.Common.Fields.StringField Body
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aBody]));
			}
		}
		public GEst.Common.Fields.DateTimeField DateCreation
		{
			get
			{
				return ((GEst.Common.Fields.DateTimeField)(Fields[aDateCreation]));
			}
		}
		public GEst.Common.Fields.StringField Autor
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aAutor]));
			}
		}
		public GEst.Common.Fields.BoolField Logistic
		{
			get
			{
				return ((GEst.Common.Fields.BoolField)(Fields[aLogistic]));
			}
		}
		public GEst.Common.Fields.StringField Number
		{
			get
			{
				return ((GEst.Common.Fields.StringField)(Fields[aNumber]));
			}
		}
		public GEst.Common.Fields.BoolField OnlyForAuthUsers
		{
			get
			{
				return ((GEst.Common.Fields.BoolField)(Fields[aOnlyForAuthUsers]));
			}
		}
		public GEst.Common.Fields.BoolField EnableForDeletedAttachment
		{
			get
			{
				return ((GEst.Common.Fields.BoolField)(Fields[aEnableForDeletedAttachment]));
			}
		}
		public GEst.Common.Fields.IntField AttachmentTTL
		{
			get
			{
				return ((GEst.Common.Fields.IntField)(Fields[aAttachmentTTL]));
			}
		}
		public GEst.Common.Fields.IntField CountVote
		{
			get
			{
				return ((GEst.Common.Fields.IntField)(Fields[aCountVote]));
			}
		}
		public GEst.Common.Fields.GuidField AnketaID
		{
			get
			{
				return ((GEst.Common.Fields.GuidField)(Fields[aAnketaID]));
			}
		}
		public GEst.Common.Fields.BoolField Visible
		{
			get
			{
				return ((GEst.Common.Fields.BoolField)(Fields[aVisible]));
			}
		}
		public GEst.Common.Fields.BoolField IsModerated
		{
			get
			{
				return ((GEst.Common.Fields.BoolField)(Fields[aIsModerated]));
			}
		}
		public GEst.Common.Fields.ChoiceField AnketaType
		{
			get
			{
				return ((GEst.Common.Fields.ChoiceField)(Fields[chAnketaType]));
			}
		}
		/// <summary>
		/// Hides an inherited Entities member with a typed reference. The getter casts the stored
		/// value to ENTITIES, and null passes through as null. The setter writes the object
		/// straight into the field.
		/// </summary>
		public new ENTITIES Entities
		{
			get
			{
				return ((ENTITIES)(Fields[pEntities].Value));
			}
			set
			{
				Fields[pEntities].Value = value;
			}
		}
		/// <summary>
		/// Each child collection is returned as the stored ChildList itself. Callers therefore add,
		/// remove and sort on the entity's own collection, as IsCorrectOrder does.
		/// </summary>
		public GEst.Common.Collections.ChildList AnketaQuestions
		{
			get
			{
				return ((GEst.Common.Collections.ChildList)(Fields[cAnketaQuestions]));
			}
		}
		public GEst.Common.Collections.ChildList AnketaResultDescriptions
		{
			get
			{
				return ((GEst.Common.Collections.ChildList)(Fields[cAnketaResultDescriptions]));
			}
		}
		public GEst.Common.Collections.ChildList Commentators
		{
			get
			{
				return ((GEst.Common.Collections.ChildList)(Fields[cCommentators]));
			}
		}
		public GEst.Common.Collections.ChildList AnketaQuestionGroups
		{
			get
			{
				return ((GEst.Common.Collections.ChildList)(Fields[cAnketaQuestionGroups]));
			}
		}
		public GEst.Common.Collections.ChildList AnketaSiteRegionLinks
		{
			get
			{
				return ((GEst.Common.Collections.ChildList)(Fields[cAnketaSiteRegionLinks]));
			}
		}
		public GEst.Common.Collections.ChildList MedicalServiceAnketas
		{
			get
			{
				return ((GEst.Common.Collections.ChildList)(Fields[cMedicalServiceAnketas]));
			}
		}
		/// <summary>
		/// With no apartment, creation goes to BaseObject.GetInstance; otherwise it goes to the
		/// apartment. The result is cast to ANKETA, so the cast throws if the entity name resolves
		/// to an unrelated class. A bool argument binds to this overload, not to the key overload.
		/// </summary>
		public static ANKETA GetInstance(bool isNew = true, Apartment apartment = null)
		{
			if (apartment == null)
				return (ANKETA)BaseObject.GetInstance(_Entity, isNew);
			else
				return (ANKETA)apartment.GetInstance(_Entity, isNew);
		}
		/// <summary>
		/// Looks up an existing questionnaire by primary key, using the same apartment routing and
		/// cast as the overload above.
		/// </summary>
		public static ANKETA GetInstance(object primaryKey, Apartment apartment = null)
		{
			if (apartment == null)
				return (ANKETA)BaseObject.GetInstance(_Entity, primaryKey);
			else
				return (ANKETA)apartment.GetInstance(_Entity, primaryKey);
		}
		#endregion
		/// <summary>
		/// Проверяет объекты этого типа перед удалением
		/// </summary>
		/// <returns>Коллекцию ошибок или предупреждений</returns>
		protected override GEst.Common.ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			// The base checks run first, and this method adds its own errors to their collection.
			var ec = base.InternalValidate(context);
			// An empty question list gets this error. IsCorrectOrder then has nothing to compare
			// and returns true, so only one message is written for that case.
			if (AnketaQuestions.Count == 0)
				ec[this, sicAnketaQuestions] = "Добавьте хотя бы один вопрос.";
			// Both errors are stored under sicAnketaQuestions, which attaches them to the question
			// collection. For example, questions numbered 1, 2, 4 fail here: after sorting, the
			// third question holds 4 where 3 is expected.
			if (!IsCorrectOrder())
				ec[this, sicAnketaQuestions] = "Нарушен порядок следования вопросов.";

			return ec;
		}
		private bool IsCorrectOrder()
		{
			bool result = true;
			// Sorts the live AnketaQuestions collection in place by each question's Number.
			// Running validation therefore also leaves the questions reordered. The loop below
			// relies on this order.
			AnketaQuestions.Sort(new PathsList(new GEst.Expression.Path(ANKETA_QUESTION.siaNumber)));
			int num = 1;
			// Walks the sorted questions expecting 1, 2, 3 in turn and stops at the first
			// mismatch. Duplicates fail: with 1, 1, 2 the second question holds 1 where 2 is
			// expected. A list that starts at 0 or at 2 fails on its first element.
			foreach (ANKETA_QUESTION q in AnketaQuestions)
			{
				if (q.Number.Value != num)
				{
					result = false;
					break;
				}
				num++;
			}
			return result;
		}
		#region Объекты для задания выражений
		/// <summary>
		/// StepString wrappers of the field names, used to build expression paths and as keys for
		/// validation errors. InternalValidate uses sicAnketaQuestions this way.
		/// </summary>
		public static readonly StepString siaName = new StepString(aName);
		public static readonly StepString siaFormula = new StepString(aFormula);
		public static readonly StepString siaBody = new StepString(aBody);
		public static readonly StepString siaDateCreation = new StepString(aDateCreation);
		public static readonly StepString siaAutor = new StepString(aAutor);
		public static readonly StepString siaLogistic = new StepString(aLogistic);
		public static readonly StepString siaNumber = new StepString(aNumber);
		public static readonly StepString siaOnlyForAuthUsers = new StepString(aOnlyForAuthUsers);
		public static readonly StepString siaEnableForDeletedAttachment = new StepString(aEnableForDeletedAttachment);
		public static readonly StepString siaAttachmentTTL = new StepString(aAttachmentTTL);
		public static readonly StepString siaCountVote = new StepString(aCountVote);
		public static readonly StepString siaAnketaID = new StepString(aAnketaID);
		public static readonly StepString siaVisible = new StepString(aVisible);
		public static readonly StepString siaIsModerated = new StepString(aIsModerated);
		public static readonly StepString sichAnketaType = new StepString(chAnketaType);
		public static readonly StepString sipEntities = new StepString(pEntities);
		public static readonly StepString sicAnketaQuestions = new StepString(cAnketaQuestions);
		public static readonly StepString sicAnketaResultDescriptions = new StepString(cAnketaResultDescriptions);
		public static readonly StepString sicCommentators = new StepString(cCommentators);
		public static readonly StepString sicAnketaQuestionGroups = new StepString(cAnketaQuestionGroups);
		public static readonly StepString sicAnketaSiteRegionLinks = new StepString(cAnketaSiteRegionLinks);
		public static readonly StepString sicMedicalServiceAnketas = new StepString(cMedicalServiceAnketas);
		#endregion
		#region Константы выборов
		/// <summary>
		/// Integer values of the AnketaType choice field: 0 ordinary, 1 test, 2 with a computed
		/// result. Initialize assigns 0.
		/// </summary>
		public static class _AnketaType
		{
			/// <summary>
			/// Обычный
			/// </summary>
			public const int _0 = 0;
			/// <summary>
			/// Тест
			/// </summary>
			public const int _1 = 1;
			/// <summary>
			/// С вычислением результата
			/// </summary>
			public const int _2 = 2;
		}
		#endregion
		protected override void Initialize()
		{
			base.Initialize();
			// Takes the next value that COMMON_GEN_NUMBERS returns for this entity under the
			// counter key anketa_num. It formats that value after the letter a with at least four
			// digits: 7 becomes a0007, and 12345 becomes a12345, because D4 pads but never
			// truncates.
			Number.Value = String.Format("a{0:D4}", COMMON_GEN_NUMBERS.GenerateNumber(ANKETA._Entity, "anketa_num"));
			AnketaType.Value = ANKETA._AnketaType._0;
			// Visible and IsModerated are assigned again further down, and those later lines take
			// effect. A new questionnaire therefore ends up visible, not moderated, open only to
			// authorised users, dated today at 00:00 local time, and with zero votes.
			Visible.Value = true;
			IsModerated.Value = true;
			OnlyForAuthUsers.Value = true;
			DateCreation.Value = DateTime.Now.Date;
			IsModerated.Value = false;
			Visible.Value = true;
			CountVote.Value = 0;
		}
	}


}
