namespace DORVEZO.Server.Holders
{
    /// <summary> Класс для хранения доп.параметров </summary>
    public class ParametersHolder : GEst.Common.Holders.ParametersHolder
    {
    }
}
