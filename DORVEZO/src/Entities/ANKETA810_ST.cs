/*
 * Defines the data object for records of the DORVEZO.ANKETA810_ST entity, another subclass of
 * ANKETA810 with the same layout as ANKETA810_AMB but a different set of columns. Column names are
 * string constants, typed properties fetch and cast the matching entry of Fields, and static
 * StepStrings wrap the same names. KernelGetObject builds new ANKETA810_ST instances. Nested
 * static classes hold the option values for each choice column.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;
using GEst.Description;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Анкета пр приказу 810а для стационарного приема
	/// </summary>
 	[Serializable]
	public class ANKETA810_ST : ANKETA810
    {
		/// <summary>
		/// Parameterless constructor binds the instance to the data name "DORVEZO.ANKETA810_ST",
		/// which must match _Entity below.
		/// </summary>
		public ANKETA810_ST()
			: base("DORVEZO.ANKETA810_ST") 
		{
		}

        /// <summary>
        /// Passes the given data name to the base unchanged; the parameterless KernelGetObject
        /// relies on this to copy the current DataName.
        /// </summary>
        protected ANKETA810_ST(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Creates an object tied to a description, an Apartment and a key value; only the matching
        /// KernelGetObject override below calls it.
        /// </summary>
        protected ANKETA810_ST(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Deserialization constructor with the standard runtime signature; all restoring is left
        /// to the base.
        /// </summary>
        protected ANKETA810_ST(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Produces an ANKETA810_ST for the given description, apartment and key, so the result can
        /// be cast to this type and its accessors used.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA810_ST(od, apartment, pkValue);
        }

        /// <summary>
        /// Uses this object's DataName rather than _Entity, keeping any name given through the
        /// protected constructor.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
           return  new ANKETA810_ST(DataName);
        }

        /// <summary>
        /// Plain column names; Q_1_1 is the date column here, whereas ANKETA810_AMB keeps its date
        /// in Q_1.
        /// </summary>
        public const string aQ_1_1 ="Q_1_1";
		public const string aQ_4_1 ="Q_4_1";
		public const string aQ_4_2 ="Q_4_2";
		public const string aQ_4_3 ="Q_4_3";
		public const string aQ_4_4 ="Q_4_4";
		public const string aQ_16 ="Q_16";
        /// <summary>
        /// Q_4_1 to Q_4_4 are IntFields in this class; the same names are ChoiceFields in
        /// ANKETA810_AMB, so the cast here throws InvalidCastException if the description defines
        /// them as choices.
        /// </summary>
        public DateTimeField Q_1_1 { get { return (DateTimeField)this.Fields[aQ_1_1]; } }
		public IntField Q_4_1 { get { return (IntField)this.Fields[aQ_4_1]; } }
		public IntField Q_4_2 { get { return (IntField)this.Fields[aQ_4_2]; } }
		public IntField Q_4_3 { get { return (IntField)this.Fields[aQ_4_3]; } }
		public IntField Q_4_4 { get { return (IntField)this.Fields[aQ_4_4]; } }
		public StringField Q_16 { get { return (StringField)this.Fields[aQ_16]; } }

		/// <summary>
		/// _Entity must stay identical to the literal in the public constructor.
		/// </summary>
		public const string ObjectDescription ="Анкета пр приказу 810а для стационарного приема";
		public const string _Entity ="DORVEZO.ANKETA810_ST";


		/// <summary>
		/// Fourteen choice column names: every number from 1 to 15 except 4, which uses the Q_4_x
		/// integer columns.
		/// </summary>
		public const string chQ_1 ="Q_1";
		public const string chQ_2 ="Q_2";
		public const string chQ_3 ="Q_3";
		public const string chQ_5 ="Q_5";
		public const string chQ_6 ="Q_6";
		public const string chQ_7 ="Q_7";
		public const string chQ_8 ="Q_8";
		public const string chQ_9 ="Q_9";
		public const string chQ_10 ="Q_10";
		public const string chQ_11 ="Q_11";
		public const string chQ_12 ="Q_12";
		public const string chQ_13 ="Q_13";
		public const string chQ_14 ="Q_14";
		public const string chQ_15 ="Q_15";
        /// <summary>
        /// Each getter indexes Fields on every call, so no field reference is cached in this
        /// object.
        /// </summary>
        public ChoiceField Q_1 { get { return (ChoiceField)this.Fields[chQ_1]; } }
		public ChoiceField Q_2 { get { return (ChoiceField)this.Fields[chQ_2]; } }
		public ChoiceField Q_3 { get { return (ChoiceField)this.Fields[chQ_3]; } }
		public ChoiceField Q_5 { get { return (ChoiceField)this.Fields[chQ_5]; } }
		public ChoiceField Q_6 { get { return (ChoiceField)this.Fields[chQ_6]; } }
		public ChoiceField Q_7 { get { return (ChoiceField)this.Fields[chQ_7]; } }
		public ChoiceField Q_8 { get { return (ChoiceField)this.Fields[chQ_8]; } }
		public ChoiceField Q_9 { get { return (ChoiceField)this.Fields[chQ_9]; } }
		public ChoiceField Q_10 { get { return (ChoiceField)this.Fields[chQ_10]; } }
		public ChoiceField Q_11 { get { return (ChoiceField)this.Fields[chQ_11]; } }
		public ChoiceField Q_12 { get { return (ChoiceField)this.Fields[chQ_12]; } }
		public ChoiceField Q_13 { get { return (ChoiceField)this.Fields[chQ_13]; } }
		public ChoiceField Q_14 { get { return (ChoiceField)this.Fields[chQ_14]; } }
		public ChoiceField Q_15 { get { return (ChoiceField)this.Fields[chQ_15]; } }

        
        /// <summary>
        /// StepString wrappers for the plain column names, built once per type.
        /// </summary>
        public static readonly StepString siaQ_1_1 = new StepString(aQ_1_1);
        public static readonly StepString siaQ_4_1 = new StepString(aQ_4_1);
        public static readonly StepString siaQ_4_2 = new StepString(aQ_4_2);
        public static readonly StepString siaQ_4_3 = new StepString(aQ_4_3);
        public static readonly StepString siaQ_4_4 = new StepString(aQ_4_4);
        public static readonly StepString siaQ_16 = new StepString(aQ_16);


        /// <summary>
        /// StepString wrappers for the choice column names, one for each ch constant.
        /// </summary>
        public static readonly StepString sichQ_1 = new StepString(chQ_1);
        public static readonly StepString sichQ_2 = new StepString(chQ_2);
        public static readonly StepString sichQ_3 = new StepString(chQ_3);
        public static readonly StepString sichQ_5 = new StepString(chQ_5);
        public static readonly StepString sichQ_6 = new StepString(chQ_6);
        public static readonly StepString sichQ_7 = new StepString(chQ_7);
        public static readonly StepString sichQ_8 = new StepString(chQ_8);
        public static readonly StepString sichQ_9 = new StepString(chQ_9);
        public static readonly StepString sichQ_10 = new StepString(chQ_10);
        public static readonly StepString sichQ_11 = new StepString(chQ_11);
        public static readonly StepString sichQ_12 = new StepString(chQ_12);
        public static readonly StepString sichQ_13 = new StepString(chQ_13);
        public static readonly StepString sichQ_14 = new StepString(chQ_14);
        public static readonly StepString sichQ_15 = new StepString(chQ_15);

		/// <summary>
		/// Option values for Q_1; as in every nested class here, they are distinct powers of two,
		/// so for example 2 | 4 = 6 can only mean options 2 and 4.
		/// </summary>
		public static class _Q_1 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
            #endregion values
        }

		/// <summary>
		/// Q_10 and Q_11 offer only two values, so a combination of both is 6.
		/// </summary>
		public static class _Q_10 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
            #endregion values
        }

		public static class _Q_11 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
            #endregion values
        }

		public static class _Q_12 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
            #endregion values
        }

		public static class _Q_13 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
            #endregion values
        }

		public static class _Q_14 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
            #endregion values
        }

		public static class _Q_15 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
            #endregion values
        }

		public static class _Q_2 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
            #endregion values
        }

		/// <summary>
		/// Q_3 and Q_8 have five values up to 32; all of them OR-ed together give 62.
		/// </summary>
		public static class _Q_3 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
			public const int _32 =32;
            #endregion values
        }

		public static class _Q_5 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
            #endregion values
        }

		public static class _Q_6 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
            #endregion values
        }

		public static class _Q_7 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
            #endregion values
        }

		public static class _Q_8 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
			public const int _32 =32;
            #endregion values
        }

		/// <summary>
		/// Q_9 and Q_2, Q_5, Q_6, Q_7, Q_13 and Q_15 go up to 16, with a full combination of 30.
		/// </summary>
		public static class _Q_9 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
            #endregion values
        }
    }

}
