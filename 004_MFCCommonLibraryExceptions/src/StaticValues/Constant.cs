namespace MFCCommonLibrary.StaticValues
{
    public static class Constant
    {
        /// <summary>
        /// Method number of the plugin module version check, shown in its error codes.
        /// </summary>
        public const string PM01 = "PM01";
    }
}
