using System.Data;
using GEst.Common;

namespace DORVEZO.Common
{
    /// <summary>
    /// Вставка новых объектов из источника данных в таблицу базы данных.
    /// </summary>
    public class InsertImport<TEntity> : BasePlainImport<TEntity>
        where TEntity : BaseObject
    {
        /// <summary>
        /// Инициализирует экземпляр класса.
        /// </summary>
        /// <param name="data">Таблица со структурой и данными переносимого объекта.</param>
        public InsertImport(DataTable data) : base(data) { }

        /// <summary>
        /// Осуществляет импорт данных из таблицы в новый объект.
        /// </summary>
        /// <param name="row">Строка таблицы.</param>
        protected override void Import(DataRow row)
        {
            // A fresh instance is created for every row, so this class never looks for existing
            // objects by key.
            TEntity bo = (TEntity)BaseObject.GetInstance(objDesc.Index, true);

            FillObject(bo, row);

            SaveObject(bo);
        }

        #region Internal Methods
        /// <summary>
        /// Applies every link in order, overwriting attributes without comparing old values.
        /// </summary>
        protected void FillObject(TEntity bo, DataRow row)
        {
            foreach (LinkItem link in this._links)
                link.SetAttribute(bo, row);
        }
        #endregion
    }
}
