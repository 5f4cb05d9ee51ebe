/*
 * Pairs an icon resource id with a name string resource id for one settings row.
 */
namespace Garrafen.Mobile.SidePanel.Settings
{
	public class SettingsItem
	{
		public int IconId { get; set; }
		public int NameId { get; set; }

		public SettingsItem(int iconId, int nameId)
		{
			IconId = iconId;
			NameId = nameId;
		}
	}
}
