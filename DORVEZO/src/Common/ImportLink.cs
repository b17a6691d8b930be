/*
 * Maps one column of a source DataRow to an attribute step of a BaseObject and converts the cell
 * to the attribute's type. LinkItem reads the cell, trims strings and treats blank or DBNull as
 * null. It then either sets the attribute or sets it only when the value differs. ParentLinkItem
 * instead treats the cell as a key and returns the matching entity from a preloaded storage. Both
 * expect Column to be an int index and Type to be filled in beforehand, as PrepareLinkItem does.
 */
using System;
using System.Data;
using GEst.Common;
using GEst.Expression;
using VCLib.SDProcessing;

namespace DORVEZO.Common
{
    public class LinkItem
    {
        public StepString Step;
        public Type Type;
        /// <summary>
        /// Номер колонки или DataColumn или имя колонки
        /// </summary>
        public object Column;
        public LinkItem(StepString step, object column)
        {
            Step = step;
            Column = column;
        }

        public virtual object GetValue(DataRow row)
        {
            // Column is cast to int, so this fails unless PrepareLinkItem has already replaced a
            // column name or DataColumn with its index.
            object value = row[(int)Column];

            if (!(value is DBNull))
            {
                value = AttemptStringTrim(value);

                if (value != null)
                {
                    // Values already of Type pass through; others are converted, e.g. "  42 " is
                    // trimmed to "42" and changed to 42 for an Int32 attribute.
                    if (!Type.IsInstanceOfType(value))
                        value = System.Convert.ChangeType(value, Type);
                    return value;
                }
            }

            return null; //DBNull или конечный null
        }

        public object SetAttribute(BaseObject bo, DataRow row)
        {
            object value = GetValue(row);
            bo.SetAttribute(Step, value);

            return value;
        }

        /// <summary>
        /// Returns true only when the attribute was changed. A null new value on a required
        /// attribute throws; null over null counts as equal, and nothing is set.
        /// </summary>
        public bool UpdateAttribute(BaseObject bo, DataRow row)
        {
            object oldValue = bo.GetAttribute(Step);
            object newValue = GetValue(row);

            bool eq;

            if (newValue == null)
            {
                //Значение не задано
                GEst.Description.IAttributeDescription ad = bo.Description.Attributes[Step.Name];
                if (ad.IsRequired)
                    throw new Exception("Значение атрибута <" + ad.Name + "> не может быть пустым");

                eq = oldValue == null;
            }
            else
                if (newValue is BaseObject)
                    eq = ((BaseObject)newValue).EqualsTo((BaseObject)oldValue);
                else
                    eq = newValue.Equals(oldValue);

            if (!eq)
                bo.SetAttribute(Step, newValue);

            return !eq;
        }

        /// <summary>
        /// Осуществляет проверку и обрезку пробелов.
        /// </summary>
        /// <param name="importValue">Значение.</param>
        /// <returns>Обрезанная строка или исходное значение.</returns>
        protected static object AttemptStringTrim(object importValue)
        {
            //Строка значения
            if (importValue is string)
            {
                importValue = ((string)importValue).Trim();
                if ((string)importValue == string.Empty)
                    importValue = null;
            }

            return importValue;
        }
    }

    public class ParentLinkItem<TKey, TEntity> : LinkItem
        where TEntity : BaseObject
    {
        protected BaseObjectStorage<TKey, TEntity> objects;
        private string requiredText;

        public ParentLinkItem(StepString step, object column, BaseObjectStorage<TKey, TEntity> objects) : base(step, column)
        {
            this.objects = objects;
        }

        public ParentLinkItem(StepString step, object column, BaseObjectStorage<TKey, TEntity> objects, string requiredText)
            : this(step, column, objects)
        {
            this.requiredText = requiredText;
        }

        /// <summary>
        /// Ignores Type and converts the trimmed cell to TKey instead, so the link's value is the
        /// entity found by that key, not the key itself.
        /// </summary>
        public sealed override object GetValue(DataRow row)
        {
            object value = row[(int)Column];

            if (!(value is DBNull))
            {
                value = AttemptStringTrim(value);
                // Converts after trimming; a blank string is null here and is not converted.
                if (value != null)
                    value = System.Convert.ChangeType(value, typeof(TKey));

                if (value != null)
                    return GetValue((TKey)value);
            }

            return null; //DBNull или конечный null
        }

        protected virtual TEntity GetValue(TKey key)
        {
            TEntity value = null;

            // An unknown key yields null unless requiredText was given, in which case that text
            // becomes the exception message.
            if (!objects.TryGetValue(key, out value))
            {
                if (requiredText != null)
                    throw new Exception(requiredText);
            }

            return value;
        }
    }
}
