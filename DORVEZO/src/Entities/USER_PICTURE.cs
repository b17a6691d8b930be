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
    /// Картинка юзера
    /// </summary>
    [Serializable]
    public class USER_PICTURE : VCLib.Entities.FILE
    {
        /// <summary>
        /// Строковая константа с именем поля LoginInfo
        /// </summary>
        public const string pLoginInfo = "LoginInfo";

        /// <summary>
        /// Описание объекта
        /// </summary>
        public const string ObjectDescription = "Картинка юзера";

        /// <summary>
        /// Строковая константа с именем сущности _Entity
        /// </summary>
        public const string _Entity = "DORVEZO.USER_PICTURE";
        /// <summary>
        /// Конструктор экземпляра.
        /// </summary>
        public USER_PICTURE() : base("DORVEZO.USER_PICTURE")
        {
        }

        /// <summary>
        /// Конструктор экземпляра. Вызывается из потомков.
        /// </summary>
        protected USER_PICTURE(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Внутренний конструктор. Создает из ObjectDescription и ключа объект.
        /// </summary>
        /// <param name="od">Описание объекта</param>
        /// <param name="apartment">Контекст</param>
        /// <param name="pkValue">значение ключа</param>
        protected USER_PICTURE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Внутренний конструктор, использующийся при десериализации объекта.
        /// </summary>
        protected USER_PICTURE(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Factory override used when an object is loaded by key, so it must return this exact
        /// type; returning the base type would lose the LoginInfo accessor on loaded instances.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Passes the description, context and key straight through so the base class binds the
            // new instance to the same record.
            return new USER_PICTURE(od, apartment, pkValue);
        }

        /// <summary>
        /// Factory override for a blank instance; it reuses this object's DataName so a subclass
        /// created through the protected constructor keeps its own entity name.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
            return new USER_PICTURE(DataName);
        }

        /// <summary>
        /// Ссылка на LoginInfo
        /// </summary>
        public LOGIN_INFO LoginInfo
        {
            get
            {
                // The cast assumes the field named by pLoginInfo holds a LOGIN_INFO or null; any
                // other stored type throws InvalidCastException here.
                return (LOGIN_INFO)Fields[pLoginInfo].Value;
            }
            set
            {
                // Writes through the field object rather than a backing member, so change tracking
                // and persistence stay with the field collection.
                Fields[pLoginInfo].Value = value;
            }
        }

        /// <summary>
        /// Именная константа для поля LoginInfo
        /// </summary>
        public static readonly StepString sipLoginInfo = new StepString(pLoginInfo);
    }
}
