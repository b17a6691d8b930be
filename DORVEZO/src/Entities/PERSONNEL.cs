/*
 * Defines the staff-member entity as a typed wrapper over the GEst Fields collection. Each name
 * constant keys an entry in Fields, and each property casts that entry to its field type or, for
 * referenced objects, reads and writes the entry's Value. Initialize writes defaults for a new
 * record after the base setup has run. CalculateAttribute builds the FIO and FIOShort texts from
 * LastName, FirstName and FatherName and hands every other field to the base. InternalValidate
 * keeps the base errors and adds a SNILS check on SnilsTmp through ValidateSnils, which tests both
 * the layout and the check number.
 */
using System;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Common.Search;
using GEst.Expression;
using GEst.Kernels;
using GEst.Description;
namespace DORVEZO.Entities
{
	/// <summary>
	/// Serializable together with the protected SerializationInfo constructor, which passes the
	/// stored data straight to the base.
	/// </summary>
	[global::System.Serializable()]
	public class PERSONNEL : DORVEZODataObject
	{
		/// <summary>
		/// Field names as declared in the DORVEZO.PERSONNEL description. Every property lookup,
		/// step string and validation key below uses these exact strings, so each one must match a
		/// field name there.
		/// </summary>
		public const string aPersonnelID = "PersonnelID";
		public const string aAboutHtml = "AboutHtml";
		public const string aRating = "Rating";
		public const string aOrderNum = "OrderNum";
		public const string aIsActive = "IsActive";
		public const string aFirstName = "FirstName";
		public const string aLastName = "LastName";
		public const string aFatherName = "FatherName";
		public const string aSnils = "Snils";
		public const string aSnilsTmp = "SnilsTmp";
		public const string aEducation = "Education";
		public const string aBirthday = "Birthday";
		public const string aRatingCountVotes = "RatingCountVotes";
		/// <summary>
		/// The ch names are read through ChoiceField. Their allowed integer values are listed in
		/// _Category and _Degree.
		/// </summary>
		public const string chCategory = "Category";
		public const string chDegree = "Degree";
		/// <summary>
		/// These four names are for fields that hold another entity. Their properties get and set
		/// that object through the field's Value rather than returning the field itself.
		/// </summary>
		public const string pSiteArea = "SiteArea";
		public const string lPersonPicture = "PersonPicture";
		public const string lPersonnelPreviewPicture = "PersonnelPreviewPicture";
		public const string lEstimate = "Estimate";
		/// <summary>
		/// Child-list fields. Their properties return the ChildList field object itself.
		/// </summary>
		public const string cPersonContacts = "PersonContacts";
		public const string cPersonnelLpus = "PersonnelLpus";
		public const string cPersonnelLpuHolidays = "PersonnelLpuHolidays";
		/// <summary>
		/// FIO and FIOShort have no typed property. Their values are produced on demand in
		/// CalculateAttribute.
		/// </summary>
		public const string aFIO = "FIO";
		public const string aFIOShort = "FIOShort";
		/// <summary>Объект</summary>
		public const string ObjectDescription = "Персонал ЛПУ и филиалов";
		/// <summary>Объект</summary>
		public const string _Entity = "DORVEZO.PERSONNEL";
		/// <summary>
		/// The public constructor binds the object to the DORVEZO.PERSONNEL description, so the
		/// entity name must match _Entity.
		/// </summary>
		public PERSONNEL() : base("DORVEZO.PERSONNEL")
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL(string DataName) : base(DataName)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue)
		{
		}
		/// <summary>Конструктор</summary>
		protected PERSONNEL(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>создание нового объекта напрямую (без фабрики)</summary>
		protected override GEst.Common.BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue)
		{
			// Returns the concrete PERSONNEL type, built from the given description, apartment and
			// key value, so the result can be cast back to PERSONNEL.
			return new DORVEZO.Entities.PERSONNEL(od, apartment, pkValue);
		}
		protected override GEst.Common.BaseObject KernelGetObject()
		{
			// The parameterless variant reuses this instance's DataName, so the new object is
			// bound to the same description name.
			return new DORVEZO.Entities.PERSONNEL(DataName);
		}
		#region Свойства
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// PersonnelGdId</summary>
		public GuidField PersonnelID
		{
			get
			{
				// The explicit cast requires PersonnelID to be declared as a Guid field. If the
				// field has another type, the cast throws InvalidCastException. The same holds for
				// every typed getter below.
				return ((GuidField)(Fields[aPersonnelID]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Текст страницы О докторе</summary>
		public StringField AboutHtml
		{
			get
			{
				return ((StringField)(Fields[aAboutHtml]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Рейтинг</summary>
		public DecimalField Rating
		{
			get
			{
				return ((DecimalField)(Fields[aRating]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Номер сортировки</summary>
		public IntField OrderNum
		{
			get
			{
				return ((IntField)(Fields[aOrderNum]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Активный</summary>
		public BoolField IsActive
		{
			get
			{
				return ((BoolField)(Fields[aIsActive]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Имя</summary>
		public StringField FirstName
		{
			get
			{
				return ((StringField)(Fields[aFirstName]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Фамилия</summary>
		public StringField LastName
		{
			get
			{
				return ((StringField)(Fields[aLastName]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Отчество</summary>
		public StringField FatherName
		{
			get
			{
				return ((StringField)(Fields[aFatherName]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// СНИЛС</summary>
		public StringField Snils
		{
			get
			{
				// Snils is pre-filled in Initialize, while SnilsTmp is the field that
				// InternalValidate checks for the SNILS layout and check number.
				return ((StringField)(Fields[aSnils]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Номер СНИЛС</summary>
		public StringField SnilsTmp
		{
			get
			{
				return ((StringField)(Fields[aSnilsTmp]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Образование</summary>
		public StringField Education
		{
			get
			{
				return ((StringField)(Fields[aEducation]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Дата рождения</summary>
		public DateTimeField Birthday
		{
			get
			{
				return ((DateTimeField)(Fields[aBirthday]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Количество проголосовавших</summary>
		public IntField RatingCountVotes
		{
			get
			{
				return ((IntField)(Fields[aRatingCountVotes]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Категория</summary>
		public ChoiceField Category
		{
			get
			{
				return ((ChoiceField)(Fields[chCategory]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Степень</summary>
		public ChoiceField Degree
		{
			get
			{
				return ((ChoiceField)(Fields[chDegree]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Раздел интернет-сайта</summary>
		public DORVEZO.Entities.SITE_AREA SiteArea
		{
			get
			{
				// The getter casts the stored Value to SITE_AREA, and the setter writes the object
				// back into the same field.
				return ((DORVEZO.Entities.SITE_AREA)(Fields[pSiteArea].Value));
			}
			set
			{
				Fields[pSiteArea].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Картинки врача</summary>
		public DORVEZO.Entities.PERSON_PICTURE PersonPicture
		{
			get
			{
				return ((DORVEZO.Entities.PERSON_PICTURE)(Fields[lPersonPicture].Value));
			}
			set
			{
				Fields[lPersonPicture].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Картинки для вывода на страницу доктора с превью</summary>
		public DORVEZO.Entities.PERSONNEL_PREVIEW_PICTURE PersonnelPreviewPicture
		{
			get
			{
				return ((DORVEZO.Entities.PERSONNEL_PREVIEW_PICTURE)(Fields[lPersonnelPreviewPicture].Value));
			}
			set
			{
				Fields[lPersonnelPreviewPicture].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Подсчёт рейтинга</summary>
		public DORVEZO.Entities.ESTIMATE_PERSONNEL Estimate
		{
			get
			{
				return ((DORVEZO.Entities.ESTIMATE_PERSONNEL)(Fields[lEstimate].Value));
			}
			set
			{
				Fields[lEstimate].Value = value;
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Контакт</summary>
		public ChildList PersonContacts
		{
			get
			{
				// Returns the list field itself, so callers add to or read from the children of
				// this person directly.
				return ((ChildList)(Fields[cPersonContacts]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Места работы</summary>
		public ChildList PersonnelLpus
		{
			get
			{
				return ((ChildList)(Fields[cPersonnelLpus]));
			}
		}
		/// <summary>Свойство для прямого доступа к соответствующему полю
		/// Выходные дни работников ЛПУ</summary>
		public ChildList PersonnelLpuHolidays
		{
			get
			{
				return ((ChildList)(Fields[cPersonnelLpuHolidays]));
			}
		}
		#endregion
		#region Шаги
		/// <summary>
		/// Each step wraps the matching name constant. InternalValidate uses siaSnilsTmp as the key
		/// that attaches its error to the SnilsTmp field.
		/// </summary>
		public static readonly GEst.Expression.StepString siaPersonnelID = new GEst.Expression.StepString(aPersonnelID);
        public static readonly GEst.Expression.StepString siaAboutHtml = new GEst.Expression.StepString(aAboutHtml);
        public static readonly GEst.Expression.StepString siaRating = new GEst.Expression.StepString(aRating);
        public static readonly GEst.Expression.StepString siaOrderNum = new GEst.Expression.StepString(aOrderNum);
        public static readonly GEst.Expression.StepString siaIsActive = new GEst.Expression.StepString(aIsActive);
        public static readonly GEst.Expression.StepString siaFirstName = new GEst.Expression.StepString(aFirstName);
        public static readonly GEst.Expression.StepString siaLastName = new GEst.Expression.StepString(aLastName);
        public static readonly GEst.Expression.StepString siaFatherName = new GEst.Expression.StepString(aFatherName);
        public static readonly GEst.Expression.StepString siaSnils = new GEst.Expression.StepString(aSnils);
        public static readonly GEst.Expression.StepString siaSnilsTmp = new GEst.Expression.StepString(aSnilsTmp);
        public static readonly GEst.Expression.StepString siaEducation = new GEst.Expression.StepString(aEducation);
        public static readonly GEst.Expression.StepString siaBirthday = new GEst.Expression.StepString(aBirthday);
        public static readonly GEst.Expression.StepString siaRatingCountVotes = new GEst.Expression.StepString(aRatingCountVotes);
        public static readonly GEst.Expression.StepString sichCategory = new GEst.Expression.StepString(chCategory);
        public static readonly GEst.Expression.StepString sichDegree = new GEst.Expression.StepString(chDegree);
        public static readonly GEst.Expression.StepString sipSiteArea = new GEst.Expression.StepString(pSiteArea);
        public static readonly GEst.Expression.StepString silPersonPicture = new GEst.Expression.StepString(lPersonPicture);
        public static readonly GEst.Expression.StepString silPersonnelPreviewPicture = new GEst.Expression.StepString(lPersonnelPreviewPicture);
        public static readonly GEst.Expression.StepString silEstimate = new GEst.Expression.StepString(lEstimate);
        public static readonly GEst.Expression.StepString sicPersonContacts = new GEst.Expression.StepString(cPersonContacts);
        public static readonly GEst.Expression.StepString sicPersonnelLpus = new GEst.Expression.StepString(cPersonnelLpus);
        public static readonly GEst.Expression.StepString sicPersonnelLpuHolidays = new GEst.Expression.StepString(cPersonnelLpuHolidays);
		/// <summary>
		/// Steps for the two calculated name fields, built from aFIO and aFIOShort like the others.
		/// </summary>
		public static readonly GEst.Expression.StepString siaFIO = new GEst.Expression.StepString(aFIO);
		public static readonly GEst.Expression.StepString siaFIOShort = new GEst.Expression.StepString(aFIOShort);
		#endregion

		#region Предопределённые значения

		#region Перечисления
		/// <summary>Перечисление "Категория"</summary>
		public static class _Category
			{
			/// <summary>Отсутствует</summary>
			public const int _0 = 0;
			/// <summary>Категория 1</summary>
			public const int _1 = 1;
			/// <summary>Категория 2</summary>
			public const int _2 = 2;
			}
		/// <summary>Перечисление "Степень"</summary>
		public static class _Degree
			{
			/// <summary>Степень не указана</summary>
			public const int _0 = 0;
			/// <summary>Степень 1</summary>
			public const int _1 = 1;
			/// <summary>Степень 2</summary>
			public const int _2 = 2;
			}

		#endregion
		#endregion

		/// <summary>
		/// base.Initialize() runs first, so these defaults are written after anything the base sets
		/// and take precedence. A new person starts with order 0, rating 0, no votes and active.
		/// </summary>
		protected override void Initialize()
        {
            base.Initialize();
            OrderNum.Value = 0;
            Rating.Value = 0m;
            RatingCountVotes.Value = 0;
            IsActive.Value = true;
            // Snils starts as the string form of PersonnelID's value, as that value stands after
            // base.Initialize().
            Snils.Value = PersonnelID.Value.ToString();
        }

        /// <summary>
        /// Picks the computed field by its description name and returns early for FIO and FIOShort.
        /// Any other field falls through to the base implementation.
        /// </summary>
        protected override void CalculateAttribute(IObjectField of, StepString step)
        {
            if (of.Description.Name == aFIO)
            {
                #region calculate FIO
                // Joins LastName and FirstName with one space and appends FatherName only when it
                // is not null. For example, Petrov, Ivan, Sergeevich gives "Petrov Ivan
                // Sergeevich", and a null FatherName gives "Petrov Ivan".
                var sb = new System.Text.StringBuilder();
                sb.Append(LastName.Value);
                sb.Append(" ");
                sb.Append(FirstName.Value);
                if (!FatherName.IsNull)
                {
                    sb.Append(" ");
                    sb.Append(FatherName.Value);
                }
                of.Value = sb.ToString();
                // Returning here keeps base.CalculateAttribute from being called for FIO.
                return;
                #endregion
            }

            if (of.Description.Name == aFIOShort)
            {
                #region calculate FIO
                // With a null FatherName, the result is the last name plus the first initial, e.g.
                // "Petrov I.". An empty FirstName leaves just the last name.
                if (FatherName.IsNull)
                {
                    of.Value = string.Format("{0}{1}", LastName.Value, string.IsNullOrEmpty(FirstName.Value) ? string.Empty : " " + FirstName.Value.Substring(0, 1) + ".");
                    return;
                }

                // Each initial is added only for a non-empty name, giving "Petrov I. S." in full.
                // A FatherName that is empty but not null still yields "Petrov I.". Substring(0,
                // 1) runs only after IsNullOrEmpty has excluded the empty string.
                of.Value = string.Format("{0}{1}{2}",
                    LastName.Value,
                    string.IsNullOrEmpty(FirstName.Value) ? string.Empty : " " + FirstName.Value.Substring(0, 1) + ".",
                    string.IsNullOrEmpty(FatherName.Value) ? string.Empty : " " + FatherName.Value.Substring(0, 1) + ".");
                return;
                #endregion
            }

            // Every field other than FIO and FIOShort is calculated by the base.
            base.CalculateAttribute(of, step);
        }

        protected override ValidateErrorsCollection InternalValidate(GEst.ValidationContext context)
        {
            // Starts from the base error collection and adds to it, so base errors and the SNILS
            // error are returned together.
            var retVal = base.InternalValidate(context);

            if (!string.IsNullOrEmpty(SnilsTmp.Value))  // если введено что-либо
            {
                if (!ValidateSnils(SnilsTmp.Value))     // если не соответствует формату
                {
                    // On a malformed SNILS, the edited flag of Snils is cleared. The message is
                    // then stored in the collection under this object and the SnilsTmp step.
                    Snils.WasEdited = false;
                    retVal[this, siaSnilsTmp] = "Неккоректный формат СНИЛС!";
                }
            }

            return retVal;
        }
        /// <summary>
        /// Accepts only the 14-character layout NNN-NNN-NNN CC, with hyphens at indexes 3 and 7 and
        /// a space at index 11. Returns true when CC equals the check number computed from the nine
        /// leading digits. Null or empty input returns false.
        /// </summary>
        internal static bool ValidateSnils(string snils)
        {
            if (String.IsNullOrEmpty(snils))
            {
                return false;
            }

            if (snils.Length != 14 || snils[3] != '-' || snils[7] != '-' || snils[11] != ' ')
            {
                return false;
            }

            // For well-formed input, the split gives four parts: three groups of three digits and
            // one of two. Only the first four parts are parsed, and any of them that does not
            // parse as int returns false at once.
            string[] snilsParts = snils.Split(new char[] { ' ', '-' });

            int[] snilsDigits = new int[4];
            bool snilsValid = true;

            for (int i = 0; i < 4; i++)
            {
                if (!int.TryParse(snilsParts[i], out snilsDigits[i]))
                {
                    return false;
                }
            }

            if (snilsValid)
            {
                int a1, a2, a3, a4, n, k;
                a1 = snilsDigits[0];
                a2 = snilsDigits[1];
                a3 = snilsDigits[2];
                a4 = snilsDigits[3];

                // The steps below take the hundreds, tens and units of each three-digit group and
                // weight the nine digits 9 down to 1. For example, 123-456-789 gives 1*9+2*8+3*7 +
                // 4*6+5*5+6*4 + 7*3+8*2+9*1 = 165.
                n = a1 / 100 * 9;
                a1 = a1 - a1 / 100 * 100;
                n = n + a1 / 10 * 8;
                a1 = a1 - a1 / 10 * 10;
                n = n + a1 * 7;
                n = n + a2 / 100 * 6;
                a2 = a2 - a2 / 100 * 100;
                n = n + a2 / 10 * 5;
                a2 = a2 - a2 / 10 * 10;
                n = n + a2 * 4;
                n = n + a3 / 100 * 3;
                a3 = a3 - a3 / 100 * 100;
                n = n + a3 / 10 * 2;
                a3 = a3 - a3 / 10 * 10;
                n = n + a3;

                // Subtracts 101 until n is at most 101, then turns 100 and 101 into 0, so k ends
                // in the range 0 to 99. For 165 this gives 64, so 123-456-789 64 is valid. A
                // weighted sum of exactly 101 requires the check group 00, which parses to 0.
                while (n > 101)
                    n = n - 101;
                if (n >= 100)
                    n = 0;
                k = n;

                // The parsed two-digit group must equal the computed check number exactly.
                if (k == a4)
                {
                    snilsValid = true;
                }
                else
                {
                    snilsValid = false;
                }
            }

            return snilsValid;
        }
	}
}
