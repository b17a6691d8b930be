/*
 * Holds a patient's street code, street name, house, block and flat, fills them from a DataObject
 * by key, and compares two addresses field by field. StreetName plays no part in equality, two
 * null or empty values count as a match, and a value present on only one side counts as a
 * mismatch.
 */
namespace DORVEZO.Server.ModelClasses
{
    using System;

    using VCLib.SDProcessing;

    public class PatientAddressModel : IEquatable<PatientAddressModel>
    {
        /// Код улицы
        public string StreetCode { get; set; }
        /// Название улицы
        public string StreetName { get; set; }
        /// Дом
        public string House { get; set; }
        /// Корпус
        public string Block { get; set; }
        /// Квартира
        public string Flat { get; set; }

        /// <summary>
        /// Copies each property from the matching DataObject key; the keys for house, block and
        /// flat are houseNum, blockNum and flatNum.
        /// </summary>
        public void FillFromDataObject(DataObject dataObject)
        {
            this.StreetCode = dataObject.GetString("streetCode", true);
            this.StreetName = dataObject.GetString("streetName", true);
            this.House      = dataObject.GetString("houseNum", true);
            this.Block      = dataObject.GetString("blockNum", true);
            this.Flat       = dataObject.GetString("flatNum", true);
        }

        /// <summary>
        /// Checks StreetCode, House, Block and Flat in that order and returns false at the first
        /// mismatch; for example, House null against "" matches, but "5" against null fails.
        /// </summary>
        public bool Equals(PatientAddressModel other)
        {
            if (other is null)
            {
                return false;
            }

            // Starts true only when both sides are empty, so a value on one side alone leaves it
            // false.
            var result = string.IsNullOrEmpty(this.StreetCode) &&
                         string.IsNullOrEmpty(other.StreetCode);

            if (!string.IsNullOrEmpty(this.StreetCode) && !string.IsNullOrEmpty(other.StreetCode))
            {
                // Ordinal, case-sensitive comparison, so "12" matches "12" but "12А" does not
                // match "12а".
                result = this.StreetCode.Equals(other.StreetCode);
            }

            if (!result)
            {
                return false;
            }

            result = string.IsNullOrEmpty(this.House) &&
                     string.IsNullOrEmpty(other.House);

            if (!string.IsNullOrEmpty(this.House) && !string.IsNullOrEmpty(other.House))
            {
                result = this.House.Equals(other.House);
            }

            if (!result)
            {
                return false;
            }

            result = string.IsNullOrEmpty(this.Block) &&
                     string.IsNullOrEmpty(other.Block);

            if (!string.IsNullOrEmpty(this.Block) && !string.IsNullOrEmpty(other.Block))
            {
                result = this.Block.Equals(other.Block);
            }

            if (!result)
            {
                return false;
            }

            result = string.IsNullOrEmpty(this.Flat) &&
                     string.IsNullOrEmpty(other.Flat);

            if (!string.IsNullOrEmpty(this.Flat) && !string.IsNullOrEmpty(other.Flat))
            {
                result = this.Flat.Equals(other.Flat);
            }

            if (!result)
            {
                return false;
            }

            // Reached only after all four fields matched, so this is always true.
            return result;
        }
    }
}
