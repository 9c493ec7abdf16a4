namespace QuareZo.Revit.Extentions.Licencing
{
    public static class LicencingManager
    {
        /// <summary>
        /// The About window offers the licence button.
        /// </summary>
        public static bool ShowLicButton = true;
    }
}
