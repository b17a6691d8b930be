/*
 * Defines CHARGE_OFF as a TRANSACTION subtype that adds a Percent value and pointers to a
 * DISCOUNT_DICTIONARY and a SERVICE_ITEM. All three are read and written through the inherited
 * Fields collection by the name constants below. The class holds no logic beyond typed access and
 * the construction hooks.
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
    public class CHARGE_OFF : TRANSACTION
    {
        #region AttributeNames

        public const string aPercent = "Percent";

        #endregion

        #region PointerNames

        public const string pDiscountDictionary = "DiscountDictionary";
        public const string pServiceItem = "ServiceItem";
        #endregion

        #region ChildNames

        #endregion

        #region Idents

        public const string ObjectDescription = "Списание";
        public const string _Entity = "DORVEZO.CHARGE_OFF";
        /// <summary>
        /// Step strings are separate literals matching the constants above; change both on a
        /// rename.
        /// </summary>
        public static readonly StepString siaPercent = new StepString("Percent");
        public static readonly StepString sipDiscountDictionary = new StepString("DiscountDictionary");
        public static readonly StepString sipServiceItem = new StepString("ServiceItem");

        #endregion

        #region ControllingAttributes

        #endregion

        #region Initialize

        #endregion

        #region Constructors

        public CHARGE_OFF() : base(_Entity)
        {
        }

        protected CHARGE_OFF(string DataName) : base(DataName)
        {
        }

        protected CHARGE_OFF(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        protected CHARGE_OFF(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            // Overrides the base factory hook, so objects made through it are CHARGE_OFF.
            return new CHARGE_OFF(od, apartment, pkValue);
        }

        protected override BaseObject KernelGetObject()
        {
            // The new instance takes this object's DataName rather than _Entity.
            return new CHARGE_OFF(DataName);
        }

        #endregion

        #region Properties

        #region AttributeProperties

        /// <summary>
        /// Percent is held as a StringField, unlike the DecimalField DiscountPercent on DISCOUNT.
        /// Any arithmetic on it needs parsing first, and nothing here checks its format.
        /// </summary>
        public StringField Percent
        {
            get { return (StringField) Fields[aPercent]; }
        }

        #endregion

        #region PointerProperties

        public DISCOUNT_DICTIONARY DiscountDictionary
        {
            // An unset pointer reads as null; a value of another type throws InvalidCastException
            // on the cast.
            get { return (DISCOUNT_DICTIONARY) Fields[pDiscountDictionary].Value; }
            set { Fields[pDiscountDictionary].Value = value; }
        }
        public SERVICE_ITEM ServiceItem
        {
            get { return (SERVICE_ITEM) Fields[pServiceItem].Value; }
            set { Fields[pServiceItem].Value = value; }
        }
        #endregion

        #region ChildProperties

        #endregion

        #endregion
    }
}
