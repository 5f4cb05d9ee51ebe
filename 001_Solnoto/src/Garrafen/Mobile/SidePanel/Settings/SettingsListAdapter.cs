/*
 * Builds the rows of the settings list. Each GetView call inflates a new row, sets its text from
 * the item's string resource id and its image from the icon id, and paints the row at
 * SelectedPosition with the dark background colour.
 */
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Garrafen.Mobile.SidePanel.Settings
{
	internal class SettingsListAdapter : ArrayAdapter<SettingsItem>
	{
		private readonly Context context;

		public SettingsListAdapter(Context context) : base(context, Resource.Layout.ListItem_Settings)
		{
			this.context = context;
			// -1 matches no position, so no row is highlighted until a caller sets one.
			SelectedPosition = -1;
		}

		public int SelectedPosition { get; set; }

		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			var inflater = LayoutInflater.From(context);
			var view = inflater.Inflate(Resource.Layout.ListItem_Settings, null);

			var nameTextView = view.FindViewById<TextView>(Resource.Id.settings_item_name);
			var iconImageView = view.FindViewById<ImageView>(Resource.Id.settings_icon);

			var item = GetItem(position);
			nameTextView.Text = context.GetString(item.NameId);
			iconImageView.SetImageResource(item.IconId);

			if (position == SelectedPosition)
			{
				view.SetBackgroundColor(context.Resources.GetColor(Resource.Color.background_dark));
			}

			return view;
		}
	}
}
