using System;
using System.Collections.Generic;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;

using DORVEZO.Const;
using DORVEZO.SPDefaults;
using DORVEZO.ColumnsDefaults;
using DORVEZO.Handler;
using DORVEZO.Entities;


namespace DORVEZO.Server {
	#region SpecialityHolder
	/// <summary>
	/// Holder with values string:SPECIALITY.
	/// </summary>
	public class SpecialityHolder : GEst.Common.Holders.BaseObjectHolder<string, SPECIALITY> {
		public static readonly VCLib.Common.ComponentKey Key = new VCLib.Common.ComponentKey("DORVEZO", "SpecialityHolder");
		public static SpecialityHolder CurrentHolder;
		public SpecialityHolder() : base() {
			refreshMode = GEst.Common.Holders.HolderRefreshMode.AllAttributes;
			storedEntity = "DORVEZO.SPECIALITY";
			CurrentHolder = this;
		}
		protected override PathsCollection GetRequiredAttributes(){
			var pc = base.GetRequiredAttributes();
			pc.Add(new Path(new StepAll()));
			return pc;
		}
		/// <summary>
		/// Вызывается самим объектом для получения хэш ключа.
		/// В зависимости, от того какие поля использованы для идентификации оъекта, переопределить этот метод.
		/// </summary>
		protected override string GetHashKey(SPECIALITY bo) {
			// The key is code and name lowercased together, so "AB"/"Surgery" and "ab"/"SURGERY"
			// collide, and a null Code or Name throws here.
			return string.Format("{0}_{1}", bo.Code.Value.ToLowerInvariant(), bo.Name.Value.ToLowerInvariant());
		}	
		
		/// <summary>
		/// Возвращает специальность по GUID.
		/// </summary>
		/// <param name="specialityID">GUID(specialityID)</param>
		/// <returns>DORVEZO.Entities.SPECIALITY</returns>
		public SPECIALITY getByID(Guid specialityID) {
			// The cache is keyed by code and name, not by id, so this is a linear scan over every
			// speciality while holding the reader lock.
			SPECIALITY specialityBO = null;

			AcquireReaderLock();
			try {
				foreach (KeyValuePair<string, SPECIALITY> de in innerHashtable) {
					// object.Equals compares the boxed values, so a null SpecialityID matches
					// nothing instead of throwing.
					if (object.Equals(de.Value.SpecialityID.Value, specialityID)) {
						specialityBO = de.Value;
						break;
					}
				}
			}
			finally {
				ReleaseReaderLock();
			}
			return specialityBO;
		}
				
		/// <summary>
		/// Получить специальность по имени.
		/// Важно: если существует несколько специальностей с одним именем, будет
		/// возвращена первая из них, согласно обходу хэш-таблицы.
		/// </summary>
		/// <param name="name">Имя специальности.</param>
		public SPECIALITY GetSpecialityByName(string name) {
			AcquireReaderLock();
			try {
				foreach (SPECIALITY spec in innerHashtable.Values) {
					// This is a case-insensitive comparison using the current culture, and a null
					// name matches only entries whose Name value is also null.
					if (string.Compare(spec.Name.Value, name, true) == 0) {
						return spec;
					}
				}
				// Returning inside try still runs finally, so the reader lock is released on every
				// path.
				return null;
			}
			finally {
				ReleaseReaderLock();
			}
		}
	}
	#endregion		

}	// namespace
