/*
 * Builds each row of a list of acquisition entries, showing the container type name, container
 * number and net weight, and sends a tap on the row or on its button to a removal prompt. The
 * tapped entry is stored in the GetItem property before the prompt opens. The remove callback
 * given to the constructor takes no arguments, so it has to read GetItem to learn which entry to
 * remove.
 */
using System;
using System.Globalization;
using Android.Content;
using Android.Views;
using Android.Widget;
using Garrafen.Core;
using Mobile.Common.Core.Views;
using Java.Lang;


namespace Garrafen.Mobile
{
    public class AcquisitionListAdapter: FixedSizeListAdapter<MobileAcquisitionTransactionEntry>
    {
        private readonly Context context;
        private EventHandler deleteAction;
        private EventHandler clickAction;
        /// <summary>
        /// Passed to ConfirmDialog with no arguments, so the chosen entry reaches it only through
        /// GetItem.
        /// </summary>
        private Action _onRemove;

        public AcquisitionListAdapter(Context context, Action onRemove) : base(context)
        {
            this.context = context;
            _onRemove = onRemove;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            LayoutInflater inflater = LayoutInflater.From(context);
            // A fresh row is inflated on every call, and the passed-in convertView is replaced
            // rather than reused.
            convertView = inflater.Inflate(Resource.Layout.listview_two_content_and_button, null);
            var AcquisitionnameTv = convertView.FindViewById<TextView>(Resource.Id.mytvcontent);
            var AcquisitionnumberTv = convertView.FindViewById<TextView>(Resource.Id.mytvcontent1);
            var AcquisitionweightTv = convertView.FindViewById<TextView>(Resource.Id.mytvcontent2);
            var AcquisitionbuttonBt = convertView.FindViewById<Button>(Resource.Id.button1);
            var listItem = base.GetItem(position);

            AcquisitionnameTv.Text = listItem.WeighingContainerType.Name;
            AcquisitionnumberTv.Text = listItem.ContainerNumber;
            // Invariant culture keeps the decimal point fixed on any device locale, so 12.5 is
            // shown as "12.5 Kg".
            AcquisitionweightTv.Text = listItem.NetWeight.ToString(CultureInfo.InvariantCulture)  + " Kg";

            convertView.Clickable = true;
            // The lambda captures this row's listItem. The field is overwritten on each GetView
            // call, so afterwards it holds only the handler of the most recently built row.
            deleteAction = (sender, args) =>
                {
                    // This must be set before the dialog is shown so that _onRemove sees this
                    // row's entry rather than an earlier one.
                    GetItem = listItem;
                    ConfirmDialog(parent,
                        "Remove!",
                        string.Format("Remove '{0}'", listItem.ContainerNumber),
                        _onRemove,
                        null);
                };
            // The row and its button share one handler, so tapping either opens the same removal
            // prompt.
            AcquisitionbuttonBt.Click += deleteAction;
            convertView.Click += deleteAction;



            return convertView;
        }

        public MobileAcquisitionTransactionEntry GetItem { get; set; }

        private class ViewHolder : Java.Lang.Object
        {
            public TextView AcquisitionnameTv { get; set; }
            public TextView AcquisitionweightTv { get; set; }
            public TextView AcquisitionnumberTv { get; set; }
            public Button AcquisitionbuttonBt { get; set; }
        }
    }
}
