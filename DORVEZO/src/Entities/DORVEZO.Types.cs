using GEst.Common;
using GEst.DataStorage;
using GEst.DataStorage.DataStorageStrategy;
using GEst.Workflows.Controls;

using GEst.Expression;

namespace DORVEZO.Entities
{
}
