namespace DORVEZO.Server.ModelClasses
{
    /// <summary>
    /// Plain data holder for one medical service; it has no behaviour of its own.
    /// </summary>
    public class MedicalServicesModel
    {
        /// Наименование медуслуги
        public string Name { get; set; }
        /// Подготовка к услуге
        public string PreparationService { get; set; }
        /// Ограничения по полу
        public string SexRestriction { get; set; }
    }
}
