/*
 * Fills side-panel list rows from navigation items, showing each item's name string and icon. It
 * tints the row at SelectedPosition teal. The owner sets SelectedPosition and redraws the list for
 * the tint to move.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace Garrafen.Mobile.SidePanel
{
    public class NavigationListAdapter<T> : ArrayAdapter<NavigationItem<T>>
    {
        private readonly Context context;

        public NavigationListAdapter(Context context)
            : base(context, Resource.Layout.SidePanelNavigationListItemTemplate)
        {
            this.context = context;
            // Positions start at 0, so -1 matches no row and nothing starts highlighted.
            SelectedPosition = -1;
        }

        public int SelectedPosition { get; set; }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            LayoutInflater inflater = LayoutInflater.From(context);
            // A fresh row is inflated on every call, so a teal background set on an earlier row
            // never carries over to another position.
            View rowView = inflater.Inflate(Resource.Layout.SidePanelNavigationListItemTemplate, null);

            TextView textView = rowView.FindViewById<TextView>(Resource.Id.SidePanel_FunctionName_TextView);
            ImageView imageView = rowView.FindViewById<ImageView>(Resource.Id.SidePanel_FunctionIcon_Imageview);

            NavigationItem<T> item = GetItem(position);

            textView.Text = context.GetString(item.NameId);
            imageView.SetImageResource(item.IconId);

            // Only the selected row is recolored; the others keep the layout's own background.
            if (position == SelectedPosition)
            {
                rowView.SetBackgroundColor(context.Resources.GetColor(Resource.Color.Teal_Low));
            }

            return rowView;
        }
    }
}
