/*
 * Registers a handler that accepts the ExportData process and does nothing when asked to prepare
 * it.
 */
using System.Collections.Generic;
using PriteTra.Common;
using PriteTra.Description;
using PriteTra.Expression;
using VCLib.Expressions;
using VCLib.SDProcessing;
using VCLib.Common;

namespace DORVEZO.Common
{
	public class EmptyHandler : BaseHandler
	{
		public static readonly ComponentKey Key = new ComponentKey( "DORVEZO", "EmptyHandler" );

		public override List<ProcessKey> GetProcessKeys()
		{
			List<ProcessKey> pKeys = base.GetProcessKeys();
			// Keeps whatever keys the base registers and adds ExportData with a null second
			// argument.
			pKeys.Add( new ProcessKey( "ExportData", null ) );
			return pKeys;
		}

		public override void Prepare( Process process, ProcessOutput processOutput )
		{
		}
	}
}
