using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Common.Data;
using GEst.Common.Fields;
using GEst.Common.Specifications;
using GEst.Description;
using GEst.Expression;

/// <summary>
/// Файл F003_MO.cs
/// </summary>

namespace DORVEZO.Entities
{
    /// <summary>
    /// Единый реестр медицинских организаций ОМС
    /// </summary>
    [System.Serializable]
    public class F003_MO:DORVEZODataObject
    {
        #region Public constants
        /// <summary>
        /// Код территории ОКАТО
        /// </summary>
        public const string aTF_OKATO = "TF_OKATO";
        /// <summary>
        /// Код медицинской организации по территориальному фонду
        /// </summary>
        public const string aMCOD = "MCOD";
        /// <summary>
        /// Полное наименование медицинской организации
        /// </summary>
        public const string aNAM_MOP = "NAM_MOP";
        /// <summary>
        /// Краткое наименование медицинской организации
        /// </summary>
        public const string aNAM_MOK = "NAM_MOK";
        /// <summary>
        /// ИНН
        /// </summary>
        public const string aINN = "INN";
        /// <summary>
        /// ОГРН
        /// </summary>
        public const string aOGRN = "OGRN";
        /// <summary>
        /// КПП
        /// </summary>
        public const string aKPP = "KPP";
        /// <summary>
        /// Почтовый индекс
        /// </summary>
        public const string aINDEX_J = "INDEX_J";
        /// <summary>
        /// Юридический адрес
        /// </summary>
        public const string aADDR_J = "ADDR_J";
        /// <summary>
        /// Фамилия руководителя
        /// </summary>
        public const string aFAM_RUK = "FAM_RUK";
        /// <summary>
        /// Имя руководителя
        /// </summary>
        public const string aIM_RUK = "IM_RUK";
        /// <summary>
        /// Отчество руководителя
        /// </summary>
        public const string aOT_RUK = "OT_RUK";
        /// <summary>
        /// Телефон
        /// </summary>
        public const string aPHONE = "PHONE";
        /// <summary>
        /// Факс
        /// </summary>
        public const string aFAX = "FAX";
        /// <summary>
        /// E-mail
        /// </summary>
        public const string aE_MAIL = "E_MAIL";
        /// <summary>
        /// Код подчиненности (db_mp)
        /// </summary>
        public const string aMP = "MP";
        /// <summary>
        /// Официальный сайт
        /// </summary>
        public const string aWWW = "WWW";
        /// <summary>
        /// Дата начала участия
        /// </summary>
        public const string aD_BEGIN = "D_BEGIN";
        /// <summary>
        /// Дата окончания участия
        /// </summary>
        public const string aD_END = "D_END";
        /// <summary>
        /// Название медицинской организации на английском языке
        /// </summary>
        public const string aNAME_E = "NAME_E";
        /// <summary>
        /// Уведомление о включении МО в реестр ОМС
        /// </summary>
        public const string aDUVED = "DUVED";
        /// <summary>
        /// Дата последнего редактирования записи
        /// </summary>
        public const string aD_EDIT = "D_EDIT";
        /// <summary>
        /// Действие
        /// </summary>
        public const string aIsActive = "IsActive";
        /// <summary>
        /// Подпись руководителя в дательном падеже
        /// </summary>
        public const string aShortFIODative = "ShortFIODative";
        /// <summary>
        /// Документ номерной
        /// </summary>
        public const string aMO_NUMBER = "MO_NUMBER";
        /// <summary>
        /// ведомственная принадлежность
        /// </summary>
        public const string aVEDPRI = "VEDPRI";
        /// <summary>
        /// МО осуществляет свою деятельность в соответствии с режимом
        /// </summary>
        public const string chORG = "ORG";
        /// <summary>
        /// Организация не работает в праздники
        /// </summary>
        public const string chHolidays = "Holidays";
        /// <summary>
        /// Район
        /// </summary>
        public const string pRajonrt = "Rajonrt";
        /// <summary>
        /// Организационно-правовая форма
        /// </summary>
        public const string pOKOPF = "OKOPF";
        /// <summary>
        /// Тип медицинской организации
        /// </summary>
        public const string pMoType = "MoType";
        /// <summary>
        /// Лицензии медицинской организации
        /// </summary>
        public const string cMoLicenses = "MoLicenses";
        /// <summary>
        /// object-description
        /// </summary>
        public const string ObjectDescription = "Единый реестр медицинских организаций ОМС";
        /// <summary>
        /// Сущность
        /// </summary>
        public const string _Entity = "DORVEZO.F003_MO";
        #endregion

        #region Lexems
        /// <summary>
        /// Each lexem wraps the matching field-name constant, so a query built from it names the
        /// same field that the property reads. Renaming a constant renames both at once.
        /// </summary>
        public static readonly StepString siaTF_OKATO = new StepString(aTF_OKATO);
        public static readonly StepString siaMCOD = new StepString(aMCOD);
        public static readonly StepString siaNAM_MOP = new StepString(aNAM_MOP);
        public static readonly StepString siaNAM_MOK = new StepString(aNAM_MOK);
        public static readonly StepString siaINN = new StepString(aINN);
        public static readonly StepString siaOGRN = new StepString(aOGRN);
        public static readonly StepString siaKPP = new StepString(aKPP);
        public static readonly StepString siaINDEX_J = new StepString(aINDEX_J);
        public static readonly StepString siaADDR_J = new StepString(aADDR_J);
        public static readonly StepString siaFAM_RUK = new StepString(aFAM_RUK);
        public static readonly StepString siaIM_RUK = new StepString(aIM_RUK);
        public static readonly StepString siaOT_RUK = new StepString(aOT_RUK);
        public static readonly StepString siaPHONE = new StepString(aPHONE);
        public static readonly StepString siaFAX = new StepString(aFAX);
        public static readonly StepString siaE_MAIL = new StepString(aE_MAIL);
        public static readonly StepString siaMP = new StepString(aMP);
        public static readonly StepString siaWWW = new StepString(aWWW);
        public static readonly StepString siaD_BEGIN = new StepString(aD_BEGIN);
        public static readonly StepString siaD_END = new StepString(aD_END);
        public static readonly StepString siaNAME_E = new StepString(aNAME_E);
        public static readonly StepString siaDUVED = new StepString(aDUVED);
        public static readonly StepString siaD_EDIT = new StepString(aD_EDIT);
        public static readonly StepString siaIsActive = new StepString(aIsActive);
        public static readonly StepString siaShortFIODative = new StepString(aShortFIODative);
        public static readonly StepString siaMO_NUMBER = new StepString(aMO_NUMBER);
        public static readonly StepString siaVEDPRI = new StepString(aVEDPRI);
        /// <summary>
        /// The ch prefix marks a choice field, p a reference to another entity and c a child list.
        /// Each prefix here matches the field type that its property casts to.
        /// </summary>
        public static readonly StepString sichORG = new StepString(chORG);
        public static readonly StepString sichHolidays = new StepString(chHolidays);
        public static readonly StepString sipRajonrt = new StepString(pRajonrt);
        public static readonly StepString sipOKOPF = new StepString(pOKOPF);
        public static readonly StepString sipMoType = new StepString(pMoType);
        public static readonly StepString sicMoLicenses = new StepString(cMoLicenses);
        #endregion

        #region Named sets of values
        /// <summary>
        /// Holidays
        /// </summary>
        public static class _Holidays
        {
            /// <summary>
            /// Every value is a distinct power of two, from 1 to 64, so values can be added
            /// together. For example 1 + 4 = 5 sets the first and third flags.
            /// </summary>
            public const int _1 = 1;
            public const int _2 = 2;
            public const int _4 = 4;
            public const int _8 = 8;
            public const int _16 = 16;
            public const int _32 = 32;
            public const int _64 = 64;
        }
        /// <summary>
        /// ORG
        /// </summary>
        public static class _ORG
        {
            /// <summary>
            /// МО работает в соответствии с режимом стационара
            /// </summary>
            public const int _1 = 1;
            /// <summary>
            /// МО работает в соответствии с режимом поликлиники
            /// </summary>
            public const int _2 = 2;
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="F003_MO"/> class
        /// </summary>
        public F003_MO():base(_Entity)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F003_MO"/> class
        /// </summary>
        /// <param name="DataName"></param>
        protected F003_MO(string DataName):base(DataName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F003_MO"/> class
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        protected F003_MO(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="F003_MO"/> class
        /// </summary>
        /// <param name="info">SerializationInfo in info</param>
        /// <param name="context">StreamingContext in context</param>
        protected F003_MO(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
        #endregion

        #region KernelGetObject
        /// <summary>
        /// Внутренний метод для наследования
        /// </summary>
        /// <param name="od">IObjectDescription in od</param>
        /// <param name="apartment">Apartment in apartment</param>
        /// <param name="pkValue">object in pkValue</param>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // This must build an F003_MO and not the base type. Otherwise objects loaded through
            // this factory would not cast back to F003_MO.
            return new F003_MO(od, apartment, pkValue);
        }

        /// <summary>
        /// Внутренний метод наследования
        /// </summary>
        /// <returns>Объект</returns>
        protected override BaseObject KernelGetObject()
        {
            // The DataName of this instance is passed on, so an object created through a subclass
            // keeps that subclass's entity name.
            return new F003_MO(DataName);
        }
        #endregion

        #region Public properties

        /// <summary>
        /// Код территории ОКАТО
        /// </summary>
        public StringField TF_OKATO
        {
            get
            {
                // The cast assumes the field registered under TF_OKATO is a StringField. If the
                // description gives it any other type, this throws InvalidCastException.
                return (StringField)Fields[aTF_OKATO];
            }
        }

        /// <summary>
        /// Код медицинской организации по территориальному фонду
        /// </summary>
        public StringField MCOD
        {
            get
            {
                return (StringField)Fields[aMCOD];
            }
        }

        /// <summary>
        /// Полное наименование медицинской организации
        /// </summary>
        public StringField NAM_MOP
        {
            get
            {
                return (StringField)Fields[aNAM_MOP];
            }
        }

        /// <summary>
        /// Краткое наименование медицинской организации
        /// </summary>
        public StringField NAM_MOK
        {
            get
            {
                return (StringField)Fields[aNAM_MOK];
            }
        }

        /// <summary>
        /// ИНН
        /// </summary>
        public StringField INN
        {
            get
            {
                return (StringField)Fields[aINN];
            }
        }

        /// <summary>
        /// ОГРН
        /// </summary>
        public StringField OGRN
        {
            get
            {
                return (StringField)Fields[aOGRN];
            }
        }

        /// <summary>
        /// КПП
        /// </summary>
        public StringField KPP
        {
            get
            {
                return (StringField)Fields[aKPP];
            }
        }

        /// <summary>
        /// Почтовый индекс
        /// </summary>
        public StringField INDEX_J
        {
            get
            {
                return (StringField)Fields[aINDEX_J];
            }
        }

        /// <summary>
        /// Юридический адрес
        /// </summary>
        public StringField ADDR_J
        {
            get
            {
                return (StringField)Fields[aADDR_J];
            }
        }

        /// <summary>
        /// Фамилия руководителя
        /// </summary>
        public StringField FAM_RUK
        {
            get
            {
                return (StringField)Fields[aFAM_RUK];
            }
        }

        /// <summary>
        /// Имя руководителя
        /// </summary>
        public StringField IM_RUK
        {
            get
            {
                return (StringField)Fields[aIM_RUK];
            }
        }

        /// <summary>
        /// Отчество руководителя
        /// </summary>
        public StringField OT_RUK
        {
            get
            {
                return (StringField)Fields[aOT_RUK];
            }
        }

        /// <summary>
        /// Телефон
        /// </summary>
        public StringField PHONE
        {
            get
            {
                return (StringField)Fields[aPHONE];
            }
        }

        /// <summary>
        /// Факс
        /// </summary>
        public StringField FAX
        {
            get
            {
                return (StringField)Fields[aFAX];
            }
        }

        /// <summary>
        /// E-mail
        /// </summary>
        public StringField E_MAIL
        {
            get
            {
                return (StringField)Fields[aE_MAIL];
            }
        }

        /// <summary>
        /// Код подчиненности (db_mp)
        /// </summary>
        public StringField MP
        {
            get
            {
                return (StringField)Fields[aMP];
            }
        }

        /// <summary>
        /// Официальный сайт
        /// </summary>
        public StringField WWW
        {
            get
            {
                return (StringField)Fields[aWWW];
            }
        }

        /// <summary>
        /// Дата начала участия
        /// </summary>
        public DateTimeField D_BEGIN
        {
            get
            {
                // D_BEGIN is a DateTimeField, unlike the string fields around it, so code that
                // compares dates works on this value directly.
                return (DateTimeField)Fields[aD_BEGIN];
            }
        }

        /// <summary>
        /// Дата окончания участия
        /// </summary>
        public DateTimeField D_END
        {
            get
            {
                return (DateTimeField)Fields[aD_END];
            }
        }

        /// <summary>
        /// Название медицинской организации на английском языке
        /// </summary>
        public StringField NAME_E
        {
            get
            {
                return (StringField)Fields[aNAME_E];
            }
        }

        /// <summary>
        /// Уведомление о включении МО в реестр ОМС
        /// </summary>
        public DateTimeField DUVED
        {
            get
            {
                return (DateTimeField)Fields[aDUVED];
            }
        }

        /// <summary>
        /// Дата последнего редактирования записи
        /// </summary>
        public DateTimeField D_EDIT
        {
            get
            {
                return (DateTimeField)Fields[aD_EDIT];
            }
        }

        /// <summary>
        /// Действие
        /// </summary>
        public BoolField IsActive
        {
            get
            {
                return (BoolField)Fields[aIsActive];
            }
        }

        /// <summary>
        /// Подпись руководителя в дательном падеже
        /// </summary>
        public StringField ShortFIODative
        {
            get
            {
                return (StringField)Fields[aShortFIODative];
            }
        }

        /// <summary>
        /// Документ номерной
        /// </summary>
        public StringField MO_NUMBER
        {
            get
            {
                return (StringField)Fields[aMO_NUMBER];
            }
        }

        /// <summary>
        /// ведомственная принадлежность
        /// </summary>
        public IntField VEDPRI
        {
            get
            {
                // VEDPRI is an IntField, not a string, so a value with leading zeros cannot be
                // stored here.
                return (IntField)Fields[aVEDPRI];
            }
        }

        /// <summary>
        /// МО осуществляет свою деятельность в соответствии с режимом
        /// </summary>
        public ChoiceField ORG
        {
            get
            {
                // The valid values are listed in _ORG, which gives 1 and 2.
                return (ChoiceField)Fields[chORG];
            }
        }

        /// <summary>
        /// Организация не работает в праздники
        /// </summary>
        public ChoiceField Holidays
        {
            get
            {
                // Holidays uses the power-of-two values in _Holidays, so one stored number can
                // hold several of them combined.
                return (ChoiceField)Fields[chHolidays];
            }
        }

        /// <summary>
        /// Район
        /// </summary>
        public DORVEZO.Entities.RAJONRT Rajonrt
        {
            get
            {
                // This returns the referenced object held in the field's Value. The direct cast
                // throws if Value holds any other type.
                return (DORVEZO.Entities.RAJONRT)Fields[pRajonrt].Value;
            }
            set
            {
                // Assigning null is not checked here. Whatever the field does with it decides what
                // is saved.
                Fields[pRajonrt].Value = value;
            }
        }

        /// <summary>
        /// Организационно-правовая форма
        /// </summary>
        public DORVEZO.Entities.O005_OKOPF OKOPF
        {
            get
            {
                return (DORVEZO.Entities.O005_OKOPF)Fields[pOKOPF].Value;
            }
            set
            {
                Fields[pOKOPF].Value = value;
            }
        }

        /// <summary>
        /// Тип медицинской организации
        /// </summary>
        public DORVEZO.Entities.MO_TYPE MoType
        {
            get
            {
                return (DORVEZO.Entities.MO_TYPE)Fields[pMoType].Value;
            }
            set
            {
                Fields[pMoType].Value = value;
            }
        }

        /// <summary>
        /// Лицензии медицинской организации
        /// </summary>
        public ChildList MoLicenses
        {
            get
            {
                // This lists the licences of this organisation. On the MO_LICENSE side, the F003Mo
                // property refers back here.
                return (ChildList)Fields[cMoLicenses];
            }
        }

        #endregion

        #region Private methods
        #endregion
    }
}
