namespace DORVEZO.Server.Holders
{
    /// <summary> Класс для хранения доп.параметров </summary>
    public class ParametersHolder : GEst.Server.Holders.ParametersHolder
    {
    }
}
