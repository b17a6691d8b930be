/*
 * Records one filling-in of a questionnaire: when it was made, whether it is complete, a result
 * string, and links to the questionnaire, a card-file record and a login session. It also has an
 * identifier field TargetID, a string field CardFileDeletedData, and a child list of the
 * individual answers given. Initialize overrides the base setup so that IsComplete starts as
 * false. Every value lives in the base Fields collection under the name constants declared here.
 */
using System;
using System.Runtime.Serialization;
using GEst;
using GEst.Description;
using GEst.Common;
using GEst.Expression;
using GEst.Common.Fields;
using GEst.Common.Export.Data;
using GEst.Common.Collections;
using GEst.Common.Tools;

namespace DORVEZO.Entities
{
    [Serializable]
    public class ANKETA_RESULT : DORVEZODataObject
    {
        public const string aAnketaResultID = "AnketaResultID";//Идентификатор анкетных ответов
        public const string aCreationDT = "CreationDT";  //Дата и время заполнения
        public const string aIsComplete = "IsComplete";  //Закончена
        public const string aResult = "Result";  //Результат
        /// <summary>
        /// Plain string field with no reference; the code does not set or read it beyond the
        /// property.
        /// </summary>
        public const string aCardFileDeletedData = "CardFileDeletedData";
        /// <summary>
        /// Stored as a Guid field rather than as a typed reference, so no related object is loaded
        /// through it.
        /// </summary>
        public const string aTargetID = "TargetID";
        public const string pAnketa = "Anketa";  //Анкета
        /// <summary>
        /// Reference to a CARD_FILE record; setting it to null removes the link.
        /// </summary>
        public const string pCardFile = "CardFile";  //Запись карточного файла
        public const string pLoginInfo = "LoginInfo";  //Сессия Пользователя системы
        public const string cAnketaResultAnswers = "AnketaResultAnswers";  //Ответы анкеты
        public const string ObjectDescription = "Анкеты пользователя";
        public new const string _Entity = "DORVEZO.ANKETA_RESULT";//Сущность
        /// <summary>
        /// The public constructor creates the object under _Entity; the protected ones back the
        /// factory overrides and deserialization.
        /// </summary>
        public ANKETA_RESULT() : base(_Entity) { }

        protected ANKETA_RESULT(string DataName) : base(DataName) { }

        protected ANKETA_RESULT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue) : base(od, apartment, pkValue) { }

        protected ANKETA_RESULT(
            SerializationInfo info,
            StreamingContext context)
            : base(info, context) { }

        /// <summary>
        /// Factory overrides so the base class creates ANKETA_RESULT instances when materialising
        /// objects.
        /// </summary>
        protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA_RESULT(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            return new ANKETA_RESULT(this.DataName);
        }

        public GuidField AnketaResultID
        {
            get { return (GuidField)Fields[aAnketaResultID]; }
        }
        public DateTimeField CreationDT
        {
            get { return (DateTimeField)Fields[aCreationDT]; }
        }
        public BoolField IsComplete
        {
            get { return (BoolField)Fields[aIsComplete]; }
        }
        public StringField Result
        {
            get { return (StringField)Fields[aResult]; }
        }
        public StringField CardFileDeletedData
        {
            get { return (StringField)Fields[aCardFileDeletedData]; }
        }
        public GuidField TargetID
        {
            get { return (GuidField)Fields[aTargetID]; }
        }
        public ANKETA Anketa
        {
            get { return (ANKETA)Fields[pAnketa].Value; }
            set { Fields[pAnketa].Value = value; }
        }
        public CARD_FILE CardFile
        {
            get { return (CARD_FILE)Fields[pCardFile].Value; }
            set { Fields[pCardFile].Value = value; }
        }
        /// <summary>
        /// Reference to the LOGIN_INFO object tied to this result.
        /// </summary>
        public LOGIN_INFO LoginInfo
        {
            get { return (LOGIN_INFO)Fields[pLoginInfo].Value; }
            set { Fields[pLoginInfo].Value = value; }
        }
        /// <summary>
        /// Child list of ANKETA_RESULT_ANSWER objects; each of those points back here through its
        /// AnketaResult reference.
        /// </summary>
        public ChildList AnketaResultAnswers
        {
            get { return (ChildList)Fields[cAnketaResultAnswers]; }
        }

        /// <summary>
        /// StepString copies of every name constant, used to build paths into this entity.
        /// </summary>
        public static readonly StepString siaAnketaResultID = new StepString(aAnketaResultID);
        public static readonly StepString siaCreationDT = new StepString(aCreationDT);
        public static readonly StepString siaIsComplete = new StepString(aIsComplete);
        public static readonly StepString siaResult = new StepString(aResult);
        public static readonly StepString siaCardFileDeletedData = new StepString(aCardFileDeletedData);
        public static readonly StepString siaTargetID = new StepString(aTargetID);
        public static readonly StepString sipAnketa = new StepString(pAnketa);
        public static readonly StepString sipCardFile = new StepString(pCardFile);
        public static readonly StepString sipLoginInfo = new StepString(pLoginInfo);
        public static readonly StepString sicAnketaResultAnswers = new StepString(cAnketaResultAnswers);

        /// <summary>
        /// Runs the base initialisation first so Fields exists before a default is written into it.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Gives IsComplete an explicit false instead of leaving it null, so code reading it
            // gets a definite value.
            IsComplete.Value = false;
        }
    }
}
