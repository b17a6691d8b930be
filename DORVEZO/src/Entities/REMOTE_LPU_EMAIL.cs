/*
 * Holds one e-mail entry of a remote LPU: a display name, an address and a pointer back to the
 * REMOTE_LPU that owns it. The constructors and the two KernelGetObject overrides let the
 * framework build instances from a data name or from an object description, apartment and key.
 * Validation loads both text fields first, reports empty or blank values, checks the address
 * format only when no such error was found, and then trims the stored address.
 */
using System;
using System.Text.RegularExpressions;
using GEst;
using GEst.Common;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace DORVEZO.Entities
{
	/// <summary>
	/// Электронная почта удаленного ЛПУ.
	/// </summary>
	[System.Serializable()]
	public class REMOTE_LPU_EMAIL: DORVEZODataObject
	{
		public const string aRemoteLpuEmailID = "RemoteLpuEmailID";
		public const string aEmailDisplayName = "EmailDisplayName";
		public const string aEmailAddress = "EmailAddress";
		public const string pRemoteLpu = "RemoteLpu";

		public const string ObjectDescription = "Электронная почта удаленного ЛПУ";

		public const string _Entity = "DORVEZO.REMOTE_LPU_EMAIL";

		#region Конструктор объекта, метод получения объекта.
		/// <summary>
		/// Конструктор объекта.
		/// </summary>
		public REMOTE_LPU_EMAIL(): base("DORVEZO.REMOTE_LPU_EMAIL")
		{
		}

		protected REMOTE_LPU_EMAIL(string DataName): base(DataName)
		{
		}

		protected REMOTE_LPU_EMAIL(IObjectDescription od, Apartment apartment, object pkValue): base(od, apartment, pkValue)
		{
		}

		protected REMOTE_LPU_EMAIL(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context): base(info, context)
		{
		}

		protected override BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return new REMOTE_LPU_EMAIL(od, apartment, pkValue);
		}
		
		protected override BaseObject KernelGetObject()
		{
			return new REMOTE_LPU_EMAIL(DataName); 
		}
		#endregion

		#region Названия ключевых колонок
		public static readonly StepString siaRemoteLpuEmailID = new StepString("RemoteLpuEmailID");
		public static readonly StepString siaEmailDisplayName = new StepString("EmailDisplayName");
		public static readonly StepString siaEmailAddress = new StepString("EmailAddress");
		public static readonly StepString sipRemoteLpu = new StepString("RemoteLpu");
		#endregion

		#region Свойства объекта
		/// <summary>
		/// Первичный ключ.
		/// </summary>
		public GuidField RemoteLpuEmailID
		{
			get
			{
				return (GuidField)Fields[aRemoteLpuEmailID];
			}
		}

		/// <summary>
		/// Имя для отображения.
		/// </summary>
		public StringField EmailDisplayName
		{
			get
			{
				return (StringField)Fields[aEmailDisplayName];
			}
		}

		/// <summary>
		/// Адрес почты.
		/// </summary>
		public StringField EmailAddress
		{
			get
			{
				return (StringField)Fields[aEmailAddress];
			}
		}
		#endregion

		#region Методы доступа к объектам pointer-ов и lookup-ов
		/// <summary>
		/// Удаленное ЛПУ.
		/// </summary>
		public REMOTE_LPU RemoteLpu
		{
			get
			{
				return (REMOTE_LPU)Fields[pRemoteLpu].Value;
			}
			set
			{
				Fields[pRemoteLpu].Value = value;
			}
		}
		#endregion

		#region Метод DefineCommands
		/// <summary>
		/// The body is empty, so this entity adds no commands of its own and none from the base
		/// method.
		/// </summary>
		public override void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
		}
		#endregion

		#region Метод, производящий проверку
		protected override ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			bool hasError = false;
			// Both fields are added to the fetch list and fetched before base validation and
			// before their values are read below.
			FetchAttributes.Add(siaEmailAddress);
			FetchAttributes.Add(siaEmailDisplayName);
			Fetch(false);
			ValidateErrorsCollection rev = base.InternalValidate(context);
			string EmailAddr = EmailAddress.Value;
			string EmailDisName = EmailDisplayName.Value;
			if (string.IsNullOrEmpty(EmailAddr))
			{
				rev[this, siaEmailAddress] = "Обязательное поле";
				hasError = true;
			}
			// A value of spaces only, such as "   ", passes IsNullOrEmpty and is caught by the
			// Trim check that follows.
			if (string.IsNullOrEmpty(EmailDisName))
			{
				rev[this, siaEmailDisplayName] = "Обязательное поле";
				hasError = true;
			}
			else if (EmailDisName.Trim().Length == 0)
			{
				rev[this, siaEmailDisplayName] = "Поле не может содержать только одни пробелы";
				hasError = true;
			}
			var regex = new Regex(@"\w+([-+.]\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*");
			{
				if (!hasError)
				{
					if (!regex.IsMatch(EmailAddr))
					{
						rev[this, siaEmailAddress] = "Введен неверный адрес электронной почты";
					}
				}
			}
			// Runs after every check and regardless of errors, so the format test sees the
			// untrimmed text. A null address stays null because of the ?. operator.
			EmailAddress.Value = EmailAddress.Value?.Trim();
			return rev;
		}
		#endregion
	}
}
