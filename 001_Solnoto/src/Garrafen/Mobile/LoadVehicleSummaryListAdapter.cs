/*
 * Renders field acquisition details as rows that show container name, container number and net
 * weight, each with a button. Pressing a row's button records that row's server document id in
 * FieldAquisitionID and then runs the callback given to the constructor. That callback takes no
 * arguments, so it reads the id from the adapter. Rows come from a custom layout, so GetView does
 * not show the SimpleListItem1 layout handed to the base class.
 */
using System;
using System.Globalization;
using Garrafen.Core.VehicleLoadingUnloading;
using Android.Content;
using Android.Views;
using Android.Widget;
using Java.Lang;
using System.Collections.Generic;

namespace Garrafen.Mobile
    {
    public class LoadVehicleSummaryListAdapter : ArrayAdapter<FieldAquistionDetails>
    {
        public Guid FieldAquisitionID { get; set; }
        private readonly Context context;
        private readonly LayoutInflater inflater;
        /// <summary>
        /// Invoked with no arguments, so the pressed row is identified only through
        /// FieldAquisitionID.
        /// </summary>
        private Action _clickAction;

        public LoadVehicleSummaryListAdapter(Context context, Action callClicked, List<FieldAquistionDetails> objects) : base(context, Android.Resource.Layout.SimpleListItem1, objects)
        {
            this.context = context;
            _clickAction = callClicked;
            inflater = LayoutInflater.FromContext(context);
        }
        public static decimal isClicked { get; set; }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // Each call inflates a new row and ignores convertView.
            View view = inflater.Inflate(Resource.Layout.listview_two_content_and_button, null);
            var dispatchItem = GetItem(position); 
            var DispatchSummarynameTv = view.FindViewById<TextView>(Resource.Id.mytvcontent);
            var DispatchSummarynumberTv = view.FindViewById<TextView>(Resource.Id.mytvcontent1);
            var DispatchSummaryweightTv = view.FindViewById<TextView>(Resource.Id.mytvcontent2);
            var DispatchSummarybuttonBt = view.FindViewById<Button>(Resource.Id.button1);
            DispatchSummarynameTv.Text = dispatchItem.WeighingContainerName;
            DispatchSummarynumberTv.Text = dispatchItem.ContainerNumber;
            // Invariant formatting keeps the decimal point fixed, so 3.75 becomes "3.75 Kg"
            // regardless of the device locale.
            DispatchSummaryweightTv.Text = dispatchItem.NetWeight.ToString(CultureInfo.InvariantCulture) + " Kg";
            DispatchSummarybuttonBt.Click +=(object sender, EventArgs args) => 
               {
                   // This is set before the callback runs, since the callback has no other way to
                   // know which row was pressed. Only the button triggers this, not the row
                   // itself.
                   FieldAquisitionID = dispatchItem.ServerFieldAcquisitionDocumentId;
                   _clickAction();
               };
            return view;
        }




        private class ViewHolder : Java.Lang.Object
        {
            public TextView DispatchSummarynameTv { get; set; }
            public TextView DispatchSummaryweightTv { get; set; }
            public TextView DispatchSummarynumberTv { get; set; }
            public Button DispatchSummarybuttonBt { get; set; }
        }
    }
}
