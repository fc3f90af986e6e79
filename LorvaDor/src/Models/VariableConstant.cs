namespace LorvaDor.Models
{
    /// <summary>
    /// The welvonex connection string; the start sets Opendb from the settings.
    /// </summary>
    public static class VariableConstant
    {
        public static string Opendb { get; set; }
        public static string Closedb { get; set; }
    }
}
