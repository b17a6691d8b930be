/*
 * Registers a server handler for the GenerateGraphImage process on top of its base class's process
 * keys.
 */
using GEst;
using GEst.Common;
using GEst.Expression;
using GEst.Services.Expression;
using GEst.Sql;
using VCLib.Common;
using VCLib.Entities.BaseObject;
using VCLib.Extensions.BaseObject;
using VCLib.Server;
using VCLib.Server.Exceptions;
using VCLib.Server.Processing;
using VCLib.Server.Reporting;
using DORVEZO.Entities;
using DORVEZO.Server.Services;
using System.Collections.Generic;
using VCLib.Entities.LinqToSql;
using System.Xml.Serialization;
using VCLib.Entities.PassportAnd126.ExchangeService;

namespace DORVEZO.Server
{
  public class ServicesProcessHandler : BaseHandler
  {
    /// <summary>
    /// Component key under which this handler is identified.
    /// </summary>
    public static readonly ComponentKey Key = new ComponentKey("DORVEZO", "ServicesProcessHandler");
    private static object lockObj_GetMovementsLpu = new object();

    /// <summary>
    /// Returns the base keys plus GenerateGraphImage with a null second argument; no other key is
    /// added here.
    /// </summary>
    public override List<ProcessKey> GetProcessKeys()
    {
      List<ProcessKey> processKeys = base.GetProcessKeys();
      processKeys.Add(new ProcessKey("GenerateGraphImage", (string) null));
      return processKeys;
    }
  }
}
