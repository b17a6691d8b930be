/*
 * Defines a discount dictionary data object with a Guid key, a Name and a Code, and no pointers or
 * children; DISCOUNT and CHARGE_OFF each hold a pointer to it. It adds no logic: only name
 * constants, constructors, the KernelGetObject overrides and typed accessors over the inherited
 * Fields collection.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
    [Serializable]
    public class DISCOUNT_DICTIONARY : DORVEZODataObject
    {
        #region AttributeNames

        public const string aDiscountDictionaryID = "DiscountDictionaryID";

        public const string aName = "Name";

        public const string aCode = "Code";
        #endregion

        #region PointerNames

        #endregion

        #region ChildNames

        #endregion

        #region Idents

        public const string ObjectDescription = "Справочник скидок";
        public const string _Entity = "DORVEZO.DISCOUNT_DICTIONARY";
        /// <summary>
        /// Step strings are separate literals matching the constants above; rename both together.
        /// </summary>
        public static readonly StepString siaDiscountDictionaryID = new StepString("DiscountDictionaryID");
        public static readonly StepString siaName = new StepString("Name");
        public static readonly StepString siaCode = new StepString("Code");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public DISCOUNT_DICTIONARY() : base(_Entity)
        {
        }

        protected DISCOUNT_DICTIONARY(string DataName) : base(DataName)
        {
        }

        protected DISCOUNT_DICTIONARY(IObjectDescription od, Apartment apartment, object pkValue)
            : base(od, apartment, pkValue)
        {
        }

        protected DISCOUNT_DICTIONARY(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides the base factory hook, so objects made through it are DISCOUNT_DICTIONARY.
            return new DISCOUNT_DICTIONARY(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // The new instance takes this object's DataName, not _Entity.
            return new DISCOUNT_DICTIONARY(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        public GuidField DiscountDictionaryID
        {
            // If the field under this name is not a GuidField, the cast throws
            // InvalidCastException.
            get { return (GuidField) Fields[aDiscountDictionaryID]; }
        }

        public StringField Name
        {
            get { return (StringField) Fields[aName]; }
        }

        public StringField Code
        {
            get { return (StringField) Fields[aCode]; }
        }

        #endregion

        #region PointerProperties

        #endregion

        #region ChildProperties

        #endregion

        #endregion
    }
}
