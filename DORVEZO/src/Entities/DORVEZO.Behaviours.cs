using System.Xml.Serialization;
using GEst.Common;
using GEst.Common.Behaviours;
using GEst.Common.Delegates;
using GEst.DataStorage;
using GEst.DataStorage.DataStorageStrategy;
using GEst.Description;
using GEst.Expression;
using GEst.Workflows;
using GEst;

namespace DORVEZO.Entities
{
}
