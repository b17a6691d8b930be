using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
    /// <summary>
    /// Превью картинки юзера
    /// </summary>
    [Serializable]
    public class USER_PICTURE_PREVIEW : VCLib.Entities.FILE
    {
        /// <summary>
        /// Строковая константа с именем поля CreationDT
        /// </summary>
        public const string aCreationDT = "CreationDT";

        /// <summary>
        /// Строковая константа с именем поля LoginInfo
        /// </summary>
        public const string pLoginInfo = "LoginInfo";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Превью картинки юзера";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.USER_PICTURE_PREVIEW";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public USER_PICTURE_PREVIEW() : base("DORVEZO.USER_PICTURE_PREVIEW")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected USER_PICTURE_PREVIEW(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected USER_PICTURE_PREVIEW(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected USER_PICTURE_PREVIEW(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override used when a preview is loaded by key; it must return
        /// USER_PICTURE_PREVIEW so CreationDT and LoginInfo stay reachable on loaded objects.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new USER_PICTURE_PREVIEW(od, apartment, pkValue);
        }

        /// <summary>
        /// Blank-instance factory; reusing DataName keeps a subclass's entity name instead of
        /// resetting it to the base preview name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new USER_PICTURE_PREVIEW(DataName);
        }

        /// <summary>
        /// Поле, отвечающее за CreationDT
        /// </summary>
        public DateTimeField CreationDT
        {
            get
            {
                // Returns the field itself, not its value, so callers read and set the creation
                // time through the DateTimeField; the property has no setter by design of the
                // accessor.
                return (DateTimeField)Fields[aCreationDT];
            }
        }

        /// <summary>
        /// Ссылка на LoginInfo
        /// </summary>
        public LOGIN_INFO LoginInfo
        {
            get
            {
                // Same cast rule as the picture's LoginInfo: the stored value must be a LOGIN_INFO
                // or null.
                return (LOGIN_INFO)Fields[pLoginInfo].Value;
            }
            set
            {
                // Assigning null clears the link to the login record rather than removing the
                // preview.
                Fields[pLoginInfo].Value = value;
            }
        }

        /// <summary>
        /// Именная константа для поля CreationDT
        /// </summary>
        public static readonly StepString siaCreationDT = new StepString(aCreationDT);
        /// <summary>
        /// Именная константа для поля LoginInfo
        /// </summary>
        public static readonly StepString sipLoginInfo = new StepString(pLoginInfo);
    }
}
