/*
 * Models a dialog started by a visitor without a login as a USER_DIALOG subtype that keeps the
 * sender's name and e-mail as strings. USER_MESSAGE depends on it: when a message has no Author,
 * its AuthorDisplay casts the message's UserDialog to this type. It then formats SenderName and
 * SenderEmail as "{0} <{1}>", so N and E give "N <E>". Such messages must therefore belong to a
 * dialog of this type. Creation defaults and calculated attributes come from USER_DIALOG.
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
	/// <summary>
	/// Информация по диалогу личного кабинета
	/// </summary>
	[Serializable()]
	public partial class USER_DIALOG_WITHOUT_LOGIN : USER_DIALOG
	{
		new public const string ObjectDescription = "Диалог незарегистрированного пользователя сайта";
		new public const string _Entity = "DORVEZO.USER_DIALOG_WITHOUT_LOGIN";
		
		#region Атрибуты
		
		/// <summary>
		/// Имя отправившего письмо
		/// </summary>
		public const string aSenderName = "SenderName";
		
		/// <summary>
		/// E-mail отправившего письмо
		/// </summary>
		public const string aSenderEmail = "SenderEmail";
		
		/// <summary>
		/// Отправитель письма
		/// </summary>
		public const string aSenderDisplay = "SenderDisplay";
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaSenderName = new StepString(aSenderName);
		public static readonly StepString siaSenderEmail = new StepString(aSenderEmail);
		/// <summary>
		/// SenderDisplay has a name and a StepString but no typed property here, so code reaches it
		/// only by name.
		/// </summary>
		public static readonly StepString siaSenderDisplay = new StepString(aSenderDisplay);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Имя отправившего письмо
		/// </summary>
		public StringField SenderName { get { return (StringField)Fields[aSenderName]; } }

		/// <summary>
		/// E-mail отправившего письмо
		/// </summary>
		public StringField SenderEmail { get { return (StringField)Fields[aSenderEmail]; } }

		#endregion

		#region Методы

		/// Имя сущности в исходном коде
		public USER_DIALOG_WITHOUT_LOGIN() : base(_Entity) { }
		protected USER_DIALOG_WITHOUT_LOGIN(String DataName) : base(DataName) { }
		protected USER_DIALOG_WITHOUT_LOGIN(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		protected USER_DIALOG_WITHOUT_LOGIN(SerializationInfo info, StreamingContext context) : base(info, context) { }

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			// Builds an instance bound to the given description, apartment and key, so loaded
			// dialogs keep this subtype.
			return new USER_DIALOG_WITHOUT_LOGIN(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new USER_DIALOG_WITHOUT_LOGIN(DataName);
		}
		#endregion
	}
}
