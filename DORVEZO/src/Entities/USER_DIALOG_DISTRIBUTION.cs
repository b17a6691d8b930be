/*
 * Models a bulk message send as a USER_DIALOG subtype that adds a mail-notification flag, a
 * recipient condition string and a name. It overrides neither Initialize nor CalculateAttribute.
 * It therefore inherits USER_DIALOG's defaults: the current UTC time for CreationDT and 0 for
 * Type. It also inherits USER_DIALOG's MessagesCount and LocalCreationDT calculations. The
 * KernelGetObject overrides return USER_DIALOG_DISTRIBUTION instances, so the base keeps this
 * subtype when it builds objects.
 */
using System;
using System.Runtime.Serialization;

using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Common.Collections;
using GEst.Description;
using GEst.Expression;
using GEst.Json;
using GEst.Metadata;
using GEst.Exceptions;

namespace DORVEZO.Entities
{
	[Serializable()]
	public partial class USER_DIALOG_DISTRIBUTION : USER_DIALOG
	{
		new public const string ObjectDescription = "Массовая рассылка сообщений";
		new public const string _Entity = "DORVEZO.USER_DIALOG_DISTRIBUTION";
		
		#region Атрибуты
		
		/// <summary>
		/// Отправлять ли почтовое уведомление
		/// </summary>
		public const string aMailNotification = "MailNotification";
		
		/// <summary>
		/// Тип условия выбора получателей
		/// </summary>
		public const string aCondition = "Condition";
		
		/// <summary>
		/// Наименование
		/// </summary>
		public const string aName = "Name";
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaMailNotification = new StepString(aMailNotification);
		/// <summary>
		/// Condition is stored as a plain string; nothing in this class reads or checks it.
		/// </summary>
		public static readonly StepString siaCondition = new StepString(aCondition);
		public static readonly StepString siaName = new StepString(aName);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Отправлять ли почтовое уведомление
		/// </summary>
		public BoolField MailNotification { get { return (BoolField)Fields[aMailNotification]; } }

		/// <summary>
		/// Тип условия выбора получателей
		/// </summary>
		public StringField Condition { get { return (StringField)Fields[aCondition]; } }

		/// <summary>
		/// Наименование
		/// </summary>
		public StringField Name { get { return (StringField)Fields[aName]; } }

		#endregion

		#region Методы

		/// Имя сущности в исходном коде
		public USER_DIALOG_DISTRIBUTION() : base(_Entity) { }
		/// <summary>
		/// Forwards the name to USER_DIALOG's matching constructor, which in turn passes it to
		/// DORVEZODataObject.
		/// </summary>
		protected USER_DIALOG_DISTRIBUTION(String DataName) : base(DataName) { }
		protected USER_DIALOG_DISTRIBUTION(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected USER_DIALOG_DISTRIBUTION(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new USER_DIALOG_DISTRIBUTION(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			// Keeps the current DataName in the new instance.
			return new USER_DIALOG_DISTRIBUTION(DataName);
		}
		#endregion
	}
}
