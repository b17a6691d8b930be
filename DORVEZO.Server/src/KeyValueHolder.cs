/*
 * Holds KEY_VALUE entities of the stored entity DORVEZO.KEY_VALUE, keyed by their string
 * KeyValueID, adds an all-step path to the base's required attributes, and exposes the most
 * recently constructed instance statically.
 */
using GEst.Common.Holders;
using GEst.Expression;
using DORVEZO.Entities;

namespace DORVEZO.Server
{
    /// <summary>
    /// Classe KeyValueHolder
    /// </summary>
    public class KeyValueHolder : BaseObjectHolder<string, KEY_VALUE>
    {
		public static KeyValueHolder CurrentHolder;
		
		/// <summary>
        /// Cosntruttore KeyValueHolder
        /// </summary>
        public KeyValueHolder()
            : base()
        {
            base.refreshMode = 3;
            storedEntity = "DORVEZO.KEY_VALUE";
			// Each construction overwrites this static reference, so with several instances it
			// points to the last one built.
			CurrentHolder = this;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection required = base.GetRequiredAttributes();
            // Appended to the base's paths rather than replacing them.
            required.Add(new Path(new StepAll()));
            return required;
        }

        protected override string GetHashKey(KEY_VALUE bo)
        {
            return bo.KeyValueID.Value;
        }
		
		/// <summary>
		/// Key della componente
		/// </summary>
        public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO",
                                                        $"{nameof(KeyValueHolder)}");
    }
}
