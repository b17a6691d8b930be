using System;
using System.Collections;
using System.Collections.Generic;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.DataStorage;
using System.Runtime.Serialization;

using GEst.Expression;
using GEst.Description;

using VCLib.Common;
using VCLib.Processes;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Генерация номеров.
	/// </summary>
	[Serializable()]
	public class GEN_NUMBERS : DORVEZODataObject
	{
		public GuidField GenNumbersID { get { return (GuidField)this.Fields[aGenNumbersID]; } }
		public IntField EntityID { get { return (IntField)this.Fields[aEntityID]; } }
		public StringField NumberName { get { return (StringField)this.Fields[aNumberName]; } }
		public IntField NextNumber { get { return (IntField)this.Fields[aNextNumber]; } }
		/// <summary>
		/// The parameterless constructor binds to the entity name "DORVEZO.GEN_NUMBERS".
		/// </summary>
		public GEN_NUMBERS() : base(_Entity) {}
		protected GEN_NUMBERS(string DataName) : base(DataName){}
		protected GEN_NUMBERS(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue){}
		protected GEN_NUMBERS(SerializationInfo info, StreamingContext context) : base (info, context){}
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new GEN_NUMBERS(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new GEN_NUMBERS(this.DataName);
		}

        /// <summary>
        /// Generates new number and returns it.
        /// </summary>
        /// <param name="entity">Entity name of generating number.</param>
        /// <param name="numberName">The name of generating number.</param>
        /// <returns>New number.</returns>
        public static int GenerateNumber(string entity, string numberName)
        {
            // Resolves the entity name to its description index, so this overload and the int one
            // produce numbers from the same counter for the same entity.
            return GenerateNumberProcess.Run(GetObjectDescription(entity).Index, numberName);
        }

        /// <summary>
        /// Generates new number and returns it.
        /// </summary>
        /// <param name="entityID">Entity index of generating number.</param>
        /// <param name="numberName">The name of generating number.</param>
        /// <returns>New number.</returns>
        public static int GenerateNumber(int entityID, string numberName)
        {
            return GenerateNumberProcess.Run(entityID, numberName);
        }
        /// <summary>
        /// generation of number in format
        /// </summary>
        /// <param name="EntityID">entity</param>
        /// <param name="nameFormat">format for name, args - parameters of format plus number in num_NUMBER_NAME</param>
        /// <param name="displayFormat">format for display number, args - parameters of format plus number in num_NUMBER_NAME</param>
        /// <param name="args">parameters for format</param>
        public static string GenerateFormatNumber(int EntityID, string nameFormat, string displayFormat, params object[] args)
        {
            // One extra slot at the front; args are copied starting at index 1. A null args array
            // throws here.
            object[] parameters = new object[args.Length + 1];
            args.CopyTo(parameters, 1);

            // name given number
            int _num_NUMBER_NAME = GenerateNumber(EntityID,
                                                    string.Format(nameFormat, parameters));


            // Slot 0 is reserved for the new number, so both formats see it as {0} and the
            // caller's args as {1} onward. While the name is formatted, slot 0 is still null and
            // formats as empty text.
            parameters[0] = _num_NUMBER_NAME;
            return string.Format(displayFormat, parameters);
        }

        /// <summary>
        /// separate source string to substrings separate with c
        /// </summary>
        /// <param name="s">source string</param>
        /// <param name="c">point of separation</param>
        /// <returns>array of substrings</returns>
        public static ArrayList GetFormatParts(string s, char c)
        {
            // Never returns an empty list: even empty input yields one empty part. A null string
            // throws.
            ArrayList ret = new ArrayList();

            int i = 0;
            int len = s.Length;

            while (true)
            {
                // Searches from just past the previous separator. Text with no separator yields
                // one part holding the whole string.
                int j = s.IndexOf(c, i);
                if (j == -1)
                {
                    // The tail after the last separator is always added, so a trailing separator
                    // gives an empty final part. Example: "a,,b," with ',' gives "a", "", "b", "".
                    ret.Add(s.Substring(i));
                    break;
                }
                // Adjacent separators produce an empty part between them rather than being merged.
                ret.Add(s.Substring(i, j - i));
                // Skips the separator itself. When it was the last character, i equals the length,
                // and Substring(i) then returns empty rather than throwing.
                i = ++j;
            }


            return ret;

        }

        #region Internal Descriptions
        public const string aGenNumbersID = "GenNumbersID"; 
        public static readonly StepString siaGenNumbersID = new StepString("GenNumbersID");
        public const string aEntityID = "EntityID"; 
        public static readonly StepString siaEntityID = new StepString("EntityID");
        public const string aNumberName = "NumberName"; 
        public static readonly StepString siaNumberName = new StepString("NumberName");
        public const string aNextNumber = "NextNumber"; 
        public static readonly StepString siaNextNumber = new StepString("NextNumber");
        public const string ObjectDescription = "Генерация номеров"; 
        public const string _Entity = "DORVEZO.GEN_NUMBERS";
        #endregion
    }
}
