namespace Garrafen.Mobile.SidePanel.Settings
{
    /// <summary>
    /// The icon and name of one row of the settings list.
    /// </summary>
    public class SettingsItemsDefiniton
    {
        public int IconId { get; set; }

        public int NameId { get; set; }
    }
}
