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
	/// Отдельное сообщения в диалоге в личном кабинете
	/// </summary>
	[Serializable()]
	public partial class USER_MESSAGE : DORVEZODataObject
	{
		/// <summary>
		/// A single message. It always belongs to a dialog through UserDialog, and it can have
		/// USER_MESSAGE_PICTURE children.
		/// </summary>
		new public const string ObjectDescription = "Сайт-сообщение";
		new public const string _Entity = "DORVEZO.USER_MESSAGE";
		
		#region Предвычисляемые поля
		/// <summary>
		/// Scheme is a plain public field, not a framework field, so it is not part of Fields or
		/// the entity's attributes.
		/// </summary>
		public string Scheme;
		#endregion
		
		#region Атрибуты
		
		/// <summary>
		/// Идентификатор сообщения
		/// </summary>
		public const string aUserMessageID = "UserMessageID";
		
		/// <summary>
		/// Текстовое сообщение
		/// </summary>
		public const string aMessageText = "MessageText";
		
		/// <summary>
		/// Дата создания (отправки) сообщения
		/// </summary>
		public const string aCreationDT = "CreationDT";
		
		/// <summary>
		/// Прочитано ли сообщение получателем
		/// </summary>
		public const string aWasRead = "WasRead";
		
		/// <summary>
		/// Отправлен ли почтовый уведомитель для незарегистрированного пользователя
		/// </summary>
		public const string aMailSent = "MailSent";
		#endregion
		
		#region StepString для атрибутов

		/// <summary>
		/// Записи SQL для атрибутов
		/// </summary>
		public static readonly StepString siaUserMessageID = new StepString(aUserMessageID);
		public static readonly StepString siaMessageText = new StepString(aMessageText);
		public static readonly StepString siaCreationDT = new StepString(aCreationDT);
		public static readonly StepString siaWasRead = new StepString(aWasRead);
		/// <summary>
		/// MailSent marks that the mail notification for an unregistered visitor has gone out.
		/// Initialize sets it to false.
		/// </summary>
		public static readonly StepString siaMailSent = new StepString(aMailSent);
		#endregion
		
		#region Свойства для атрибутов
		
		/// <summary>
		/// Идентификатор сообщения
		/// </summary>
		public GuidField UserMessageID { get { return (GuidField)Fields[aUserMessageID]; } }

		/// <summary>
		/// Текстовое сообщение
		/// </summary>
		public StringField MessageText { get { return (StringField)Fields[aMessageText]; } }

		/// <summary>
		/// Дата создания (отправки) сообщения
		/// </summary>
		public DateTimeField CreationDT { get { return (DateTimeField)Fields[aCreationDT]; } }

		/// <summary>
		/// Прочитано ли сообщение получателем
		/// </summary>
		public BoolField WasRead { get { return (BoolField)Fields[aWasRead]; } }

		/// <summary>
		/// Отправлен ли почтовый уведомитель для незарегистрированного пользователя
		/// </summary>
		public BoolField MailSent { get { return (BoolField)Fields[aMailSent]; } }

		#endregion

		#region Указатели

		/// <summary>
		/// Указатель на диалог личного кабинета
		/// </summary>
		public const string pUserDialog = "UserDialog";

		/// <summary>
		/// Указатель на автора письма
		/// </summary>
		public const string pAuthor = "Author";

		/// <summary>
		/// Указатель на сайт
		/// </summary>
		public const string pSite = "Site";

		
		#endregion
		
		#region StepString для указателей

		/// <summary>
		/// Записи SQL для указателей
		/// </summary>
		public static readonly StepString sipUserDialog = new StepString(pUserDialog);
		public static readonly StepString sipAuthor = new StepString(pAuthor);
		public static readonly StepString sipSite = new StepString(pSite);
		#endregion
		
		#region Свойства для указателей

		/// <summary>
		/// Диалог личного кабинета
		/// </summary>
		public USER_DIALOG UserDialog { 
			// The dialog is returned as a USER_DIALOG. Its actual type decides how AuthorDisplay
			// is built.
			get { return (USER_DIALOG)Fields[pUserDialog].Value; }
			set { Fields[pUserDialog].Value = value; }
		}
		/// <summary>
		/// Автор письма
		/// </summary>
		public LOGIN_INFO Author { 
			// A null Author means the message came from a visitor without an account.
			get { return (LOGIN_INFO)Fields[pAuthor].Value; }
			set { Fields[pAuthor].Value = value; }
		}
		/// <summary>
		/// Сайт
		/// </summary>
		public SITE Site { 
			get { return (SITE)Fields[pSite].Value; }
			set { Fields[pSite].Value = value; }
		}
		
		#endregion

		#region Дочерние коллекции
		/// <summary>
		/// Имя коллекции
		/// </summary>
		public const string cMessageUserPictures = "MessageUserPictures";
		
		#region StepString для дочерних коллекций

		/// <summary>
		/// Записи SQL для дочерних коллекций
		/// </summary>
		public static readonly StepString sicMessageUserPictures = new StepString(cMessageUserPictures);
		#endregion

		#region Свойства для дочерних сущностей

		/// <summary>
		/// Подчинённые сущности USER_MESSAGE_PICTURE
		/// </summary>
		public ChildList MessageUserPictures  { get { return (ChildList)Fields[cMessageUserPictures]; } }

		#endregion

		#endregion
		
		#region Атрибуты, вычислямые по значениям полей

		/// <summary>
		/// Отправитель сообщения
		/// </summary>
		public const string aAuthorDisplay = "AuthorDisplay";

		/// <summary>
		/// Дата создания сообщения по местному часовому поясу
		/// </summary>
		public const string aLocalCreationDT = "LocalCreationDT";

		#region StepString для атрибутов, вычисляемых по значениям полей

		/// <summary>
		/// Записи SQL для атрибутов, вычисляемых по значениям полей
		/// </summary>
		public static readonly StepString siaAuthorDisplay = new StepString(aAuthorDisplay);
		public static readonly StepString siaLocalCreationDT = new StepString(aLocalCreationDT);
		#endregion
		#endregion
		
		#region Методы

		/// Имя сущности в исходном коде
		public USER_MESSAGE() : base(_Entity) { }
		protected USER_MESSAGE(String DataName) : base(DataName) { }
		protected USER_MESSAGE(IObjectDescription od, Apartment apartment, object pkValue) : base(od, apartment, pkValue) {}
		/// <summary>
		/// Used for deserialization. Field values come from the serialized data, not from
		/// Initialize.
		/// </summary>
		protected USER_MESSAGE(SerializationInfo info, StreamingContext context) : base(info, context) { }

		/// <summary>
		/// Overridden so that loaded messages keep the USER_MESSAGE type.
		/// </summary>
		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new USER_MESSAGE(od, apartment, pkValue);
		}
		protected override BaseObject KernelGetObject()
		{
			return new USER_MESSAGE(DataName);
		}
		
		/// <summary>
		/// Задать значения по умолчанию для полей.
		/// </summary>
		protected override void Initialize()
		{
			//Этот код можно скопировать в организацию и переопределить своими значениями по умолчанию. 
			//Метод вызывается в конструкторе объекта.
			base.Initialize();
			// The send time is stored in UTC at construction, before the message is saved.
			CreationDT.Value = System.DateTime.UtcNow;
			// Every new message starts unread and without a sent notification.
			WasRead.Value = false;
			MailSent.Value = false;
		}
		
		/// <summary>
		/// Обработчик вычислений атрибутов
		/// </summary>
		/// <param name="of">Значение атрибута объекта, для которого производится вычисление</param>
		/// <param name="step">Текущий шаг формулы вычисления</param>
		protected override void CalculateAttribute(IObjectField of, StepString step)
		{
			var attrName = of.Description.Name;
			switch (attrName)
			{
				case aAuthorDisplay :
					// Registered authors are shown by their login.
					if(Author != null)
					{
						of.Value = Author.Login.Value;
					}
					else
					{
						// With no author, the dialog is cast to USER_DIALOG_WITHOUT_LOGIN. For any
						// other dialog type the cast throws InvalidCastException.
						var senderDialog = (USER_DIALOG_WITHOUT_LOGIN) UserDialog;
						// For example, the name Ivan with the e-mail ivan@site gives "Ivan
						// <ivan@site>". A null part is formatted as an empty string.
						of.Value = string.Format("{0} <{1}>", senderDialog.SenderName.Value, senderDialog.SenderEmail.Value);
					}
					break;
				case aLocalCreationDT :
					// Converted with the server's time zone. For example, 09:00 UTC on a UTC+3
					// server is shown as 12:00.
					of.Value = TimeZone.CurrentTimeZone.ToLocalTime(CreationDT.Value);
					break;
				default :
					base.CalculateAttribute(of, step);
					break;
			}
		}

		#endregion
	}
}
