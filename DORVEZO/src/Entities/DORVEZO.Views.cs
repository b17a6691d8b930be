 

using GEst.Common;
using GEst.DataStorage;
using GEst.DataStorage.DataStorageStrategy;
using GEst.Description;

using GEst.Workflows.Controls;
using GEst.WinForms;

using GEst.Expression;

namespace DORVEZO.Entities
{
}
