/*
 * Wraps one DORVEZO.HTML_REPORT record with a GUID key, a Name and a Content string, each read
 * through a property that casts its entry in this.Fields. The class also carries a fixed HTML page
 * Template with markers for a heading and for table rows. Construction follows the pattern of the
 * other entities: a public constructor with the entity literal, plus protected ones for
 * KernelGetObject and for deserialization.
 */
using System;
using System.Runtime.Serialization;

using GEst.Common;
using GEst.Common.Fields;
using GEst.Expression;


namespace DORVEZO.Entities
{
	/// <summary>
	/// HTML-отчет
	/// </summary>
	[Serializable]
	public  class HTML_REPORT : DORVEZODataObject
	{
		public new const string aHtmlReportID="HtmlReportID";
		public const string aName="Name";
		public const string aContent="Content";
        public new const string ObjectDescription = "HTML-отчет";
		public new const string _Entity = "DORVEZO.HTML_REPORT";

		/// <summary>
		/// Page skeleton with markers left for substitution. __HEAD__ appears twice, in the title
		/// and in the h1, so a caller that wants both filled must replace every occurrence.
		/// __DATA__ sits directly inside a table of class sdfg, so its replacement must be row and
		/// cell markup; the inline style gives those cells solid black borders.
		/// </summary>
		public const string Template="<html><head><title>__HEAD__</title><style type=\"text/css\"> .sdfg td {border-style: solid; border-width: 1; border-color:Black; margin:10px; text-align:left; } body { font-family: Century Gothic,Verdana; } </style></head><body><h1>__HEAD__</h1><table class=\"sdfg\" cellpadding=\"0\" cellspacing=\"0\">__DATA__</table></body></html>";

		/// <summary>
		/// Конструктор
		/// </summary>
		public HTML_REPORT():base("DORVEZO.HTML_REPORT"){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="DataName">Имя объекта</param>
		protected HTML_REPORT(string DataName):base(DataName){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="od">Описание объекта</param>
		/// <param name="apartment">Описатель отчуждения</param>
		/// <param name="pkValue">Значение идентификатора</param>
		protected HTML_REPORT(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment, object pkValue):base(od,apartment,pkValue){}

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="info">Информация</param>
		/// <param name="context">Контекст</param>
		protected HTML_REPORT(SerializationInfo info, StreamingContext context):base(info, context){}


		//--Создание объекта--
		protected override BaseObject KernelGetObject(GEst.Description.IObjectDescription od, GEst.Common.Apartment apartment,object pkValue)
		{
			// Returns this class, so instances created this way expose Name and Content.
			return new HTML_REPORT(od,apartment,pkValue);
		}
		//--Создание объекта--
		protected override BaseObject KernelGetObject()
		{
			// Carries this object's DataName into the new instance.
			return new HTML_REPORT(base.DataName);
		}

		public new GuidField HtmlReportID
		{
			get
			{
				return (GuidField)this.Fields[aHtmlReportID];
			}
		}

		public StringField Name
		{
			get
			{
				return (StringField)this.Fields[aName];
			}
		}

		public StringField Content
		{
			get
			{
				// Content is a plain StringField; nothing in this class fills it from Template.
				return (StringField)this.Fields[aContent];
			}
		}


		/// <summary>
		/// One static StepString per key, wrapping the same string as the constant.
		/// </summary>
		public static readonly StepString siaHtmlReportID=new StepString(aHtmlReportID);
		public static readonly StepString siaName=new StepString(aName);
		public static readonly StepString siaContent=new StepString(aContent);

	}
}
