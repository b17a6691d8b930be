/*
 * Defines the data object for records of the DORVEZO.ANKETA810_AMB entity, a subclass of ANKETA810
 * that adds typed access to its field collection. Each column name is kept as a string constant. A
 * property looks that name up in Fields and casts the result to the expected field type, and a
 * static StepString wraps the same name. The two KernelGetObject overrides build new instances of
 * this same type. The nested static classes list the numeric option values for each choice column.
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
	/// Анкета пр приказу 810а для амбулаторного приема
	/// </summary>
 	[Serializable]
	public class ANKETA810_AMB : ANKETA810
    {
		/// <summary>
		/// Parameterless constructor binds the instance to the data name "DORVEZO.ANKETA810_AMB",
		/// which must match _Entity below.
		/// </summary>
		public ANKETA810_AMB()
			: base("DORVEZO.ANKETA810_AMB") 
		{
		}

        /// <summary>
        /// Takes any data name and passes it to the base, so a derived entity can reuse this class
        /// under its own name; KernelGetObject() calls it with the current DataName.
        /// </summary>
        protected ANKETA810_AMB(string DataName) : base(DataName)
        {
        }

        /// <summary>
        /// Binds a new object to an object description, an Apartment and a primary key value; the
        /// three-argument KernelGetObject override uses it.
        /// </summary>
        protected ANKETA810_AMB(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue)
        {
        }

        /// <summary>
        /// Has the (SerializationInfo, StreamingContext) signature that runtime serialization uses
        /// to rebuild an object; it only forwards to the base constructor.
        /// </summary>
        protected ANKETA810_AMB(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

        /// <summary>
        /// Returns an ANKETA810_AMB rather than a base type, so objects created through this
        /// override keep the AMB accessors; a class derived from this one needs its own override to
        /// get its own type back.
        /// </summary>
        protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
        {
            return new ANKETA810_AMB(od, apartment, pkValue);
        }

        /// <summary>
        /// Builds a fresh instance with this object's DataName, so an instance created under
        /// another name through the protected constructor passes that name on, not _Entity.
        /// </summary>
        protected override BaseObject KernelGetObject()
        {
           return  new ANKETA810_AMB(DataName);
        }

        /// <summary>
        /// Names of the columns that are not choices; each must match a field name in the
        /// description, because the properties below index Fields by these strings.
        /// </summary>
        public const string aQ_1 ="Q_1";
		public const string aQ_3 ="Q_3";
		public const string aQ_5_1 ="Q_5_1";
		public const string aQ_8 ="Q_8";
		public const string aQ_9_1 ="Q_9_1";
		public const string aQ_9_2 ="Q_9_2";
		public const string aQ_10_1 ="Q_10_1";
		public const string aQ_10_2 ="Q_10_2";
		public const string aQ_10_3 ="Q_10_3";
		public const string aQ_10_4 ="Q_10_4";
		public const string aQ_14 ="Q_14";
        /// <summary>
        /// Each accessor looks the field up by name on every call and casts it, so a different
        /// field type under that name throws InvalidCastException. Q_1 is a DateTimeField here,
        /// while ANKETA810_ST exposes a ChoiceField under the same name "Q_1".
        /// </summary>
        public DateTimeField Q_1 { get { return (DateTimeField)this.Fields[aQ_1]; } }
		public IntField Q_3 { get { return (IntField)this.Fields[aQ_3]; } }
		public IntField Q_5_1 { get { return (IntField)this.Fields[aQ_5_1]; } }
		public IntField Q_8 { get { return (IntField)this.Fields[aQ_8]; } }
		public IntField Q_9_1 { get { return (IntField)this.Fields[aQ_9_1]; } }
		public IntField Q_9_2 { get { return (IntField)this.Fields[aQ_9_2]; } }
		public IntField Q_10_1 { get { return (IntField)this.Fields[aQ_10_1]; } }
		public IntField Q_10_2 { get { return (IntField)this.Fields[aQ_10_2]; } }
		public IntField Q_10_3 { get { return (IntField)this.Fields[aQ_10_3]; } }
		public IntField Q_10_4 { get { return (IntField)this.Fields[aQ_10_4]; } }
		public StringField Q_14 { get { return (StringField)this.Fields[aQ_14]; } }

		/// <summary>
		/// _Entity repeats the data name that the public constructor passes, so the two literals
		/// must be changed together.
		/// </summary>
		public const string ObjectDescription ="Анкета пр приказу 810а для амбулаторного приема";
		public const string _Entity ="DORVEZO.ANKETA810_AMB";


		/// <summary>
		/// Names of the choice columns; Q_4_1 to Q_4_4 are ChoiceFields here but IntFields in
		/// ANKETA810_ST, so code shared between the two classes cannot treat them alike.
		/// </summary>
		public const string chQ_2 ="Q_2";
		public const string chQ_4_1 ="Q_4_1";
		public const string chQ_4_2 ="Q_4_2";
		public const string chQ_4_3 ="Q_4_3";
		public const string chQ_4_4 ="Q_4_4";
		public const string chQ_5 ="Q_5";
		public const string chQ_6 ="Q_6";
		public const string chQ_7 ="Q_7";
		public const string chQ_11 ="Q_11";
		public const string chQ_12 ="Q_12";
		public const string chQ_13 ="Q_13";
        /// <summary>
        /// Same lookup-and-cast pattern as the plain accessors, with ChoiceField as the target
        /// type.
        /// </summary>
        public ChoiceField Q_2 { get { return (ChoiceField)this.Fields[chQ_2]; } }
		public ChoiceField Q_4_1 { get { return (ChoiceField)this.Fields[chQ_4_1]; } }
		public ChoiceField Q_4_2 { get { return (ChoiceField)this.Fields[chQ_4_2]; } }
		public ChoiceField Q_4_3 { get { return (ChoiceField)this.Fields[chQ_4_3]; } }
		public ChoiceField Q_4_4 { get { return (ChoiceField)this.Fields[chQ_4_4]; } }
		public ChoiceField Q_5 { get { return (ChoiceField)this.Fields[chQ_5]; } }
		public ChoiceField Q_6 { get { return (ChoiceField)this.Fields[chQ_6]; } }
		public ChoiceField Q_7 { get { return (ChoiceField)this.Fields[chQ_7]; } }
		public ChoiceField Q_11 { get { return (ChoiceField)this.Fields[chQ_11]; } }
		public ChoiceField Q_12 { get { return (ChoiceField)this.Fields[chQ_12]; } }
		public ChoiceField Q_13 { get { return (ChoiceField)this.Fields[chQ_13]; } }

        
        /// <summary>
        /// StepString wrappers around the plain column names, created once when the type is
        /// initialized; each is named si plus the constant it wraps.
        /// </summary>
        public static readonly StepString siaQ_1 = new StepString(aQ_1);
        public static readonly StepString siaQ_3 = new StepString(aQ_3);
        public static readonly StepString siaQ_5_1 = new StepString(aQ_5_1);
        public static readonly StepString siaQ_8 = new StepString(aQ_8);
        public static readonly StepString siaQ_9_1 = new StepString(aQ_9_1);
        public static readonly StepString siaQ_9_2 = new StepString(aQ_9_2);
        public static readonly StepString siaQ_10_1 = new StepString(aQ_10_1);
        public static readonly StepString siaQ_10_2 = new StepString(aQ_10_2);
        public static readonly StepString siaQ_10_3 = new StepString(aQ_10_3);
        public static readonly StepString siaQ_10_4 = new StepString(aQ_10_4);
        public static readonly StepString siaQ_14 = new StepString(aQ_14);


        /// <summary>
        /// The same wrappers for the choice column names, named si plus the ch constant.
        /// </summary>
        public static readonly StepString sichQ_2 = new StepString(chQ_2);
        public static readonly StepString sichQ_4_1 = new StepString(chQ_4_1);
        public static readonly StepString sichQ_4_2 = new StepString(chQ_4_2);
        public static readonly StepString sichQ_4_3 = new StepString(chQ_4_3);
        public static readonly StepString sichQ_4_4 = new StepString(chQ_4_4);
        public static readonly StepString sichQ_5 = new StepString(chQ_5);
        public static readonly StepString sichQ_6 = new StepString(chQ_6);
        public static readonly StepString sichQ_7 = new StepString(chQ_7);
        public static readonly StepString sichQ_11 = new StepString(chQ_11);
        public static readonly StepString sichQ_12 = new StepString(chQ_12);
        public static readonly StepString sichQ_13 = new StepString(chQ_13);

		/// <summary>
		/// Option values for Q_11. Every value in these nested classes is a distinct power of two,
		/// so any set of them combined with bitwise OR splits back without ambiguity: _2 | _8 = 10
		/// can only come from 2 and 8.
		/// </summary>
		public static class _Q_11 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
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

		/// <summary>
		/// Three options here, so the OR of all of them is 2 + 4 + 8 = 14.
		/// </summary>
		public static class _Q_2 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
            #endregion values
        }

		/// <summary>
		/// Q_4_1 through Q_4_4 each list the same six values, 2 to 64; OR-ing all six gives 126.
		/// </summary>
		public static class _Q_4_1 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
			public const int _32 =32;
			public const int _64 =64;
            #endregion values
        }

		public static class _Q_4_2 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
			public const int _32 =32;
			public const int _64 =64;
            #endregion values
        }

		public static class _Q_4_3 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
			public const int _32 =32;
			public const int _64 =64;
            #endregion values
        }

		public static class _Q_4_4 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
			public const int _16 =16;
			public const int _32 =32;
			public const int _64 =64;
            #endregion values
        }

		/// <summary>
		/// Q_5 and Q_12 stop at 8, while Q_6, Q_7, Q_11 and Q_13 go up to 16.
		/// </summary>
		public static class _Q_5 
        {
            #region values
			public const int _2 =2;
			public const int _4 =4;
			public const int _8 =8;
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
    }

}
