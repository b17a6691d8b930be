/*
 * Gives the schema's data objects a common base on top of RaldaViaDataObject, adding no state or
 * behaviour of its own. Its three protected constructors pass straight to the base: by data name,
 * by object description, apartment and key value, and by serialization data.
 */
using System;
using System.Runtime.Serialization;
using GEst.Common;
using GEst.Description;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace DORVEZO.Entities
    {
    /// <summary>
    /// Базовый объект данных схемы
    /// </summary>
    [Serializable()]
    public class DORVEZODataObject : RaldaViaDataObject
        {
        #region Protected constructors
        protected DORVEZODataObject(string DataName) : base(DataName)
            {
            }


        protected DORVEZODataObject(IObjectDescription od, Apartment apartment, object pkValue)
          : base(od, apartment, pkValue)
            {
            }

        protected DORVEZODataObject(SerializationInfo info, StreamingContext context)
          : base(info, context)
            {
            }
        #endregion
        }
    }
