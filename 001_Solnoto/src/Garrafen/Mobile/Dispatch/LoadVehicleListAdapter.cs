/*
 * Binds acquisition records to list rows that show the farmer name and net weight beside a
 * checkbox, and tracks which rows are ticked in the public GetSelectedContainers list. GetView
 * builds each row from the layout, ticks the checkbox when its item is already in the list, and
 * then hooks the checkbox so that later taps add or remove that item. AddAll and ReMoveAllSelected
 * each put a new list in place and call NotifyDataSetChanged, so the visible rows are bound again
 * against the new selection.
 */
using Garrafen.Mobile.Core.GPS;
using Android.App;
using Android.Content;
using Android.Print.Pdf;
using Android.Support.V4.Content;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mobile.Common.Core;
using Mobile.Common.Core.Views;
using StructureMap;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using static Android.App.ActionBar;
using static Android.Views.ViewGroup;
using Garrafen.Core.VehicleLoadingUnloading;

namespace Garrafen.Mobile.Dispatch
{
    class LoadVehicleListAdapter : FixedSizeListAdapter<FieldAquistionDetails>
    {
        private readonly Context context;
        public List<FieldAquistionDetails> GetSelectedContainers { set; get; }
        public LoadVehicleListAdapter(Context context) : base(context)
        {
            this.context = context;
            GetSelectedContainers = new List<FieldAquistionDetails>();
        }
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            LayoutInflater inflater = LayoutInflater.From(context);
            // Every call inflates a new row, and the passed convertView is not reused. Each row
            // therefore starts with a fresh checkbox in the state the layout gives it, and no
            // handler from an earlier binding is carried over.
            convertView = inflater.Inflate(Resource.Layout.InventorySummaryItem, null);
            TextView DispatchSummarynameTv = convertView.FindViewById<TextView>(Resource.Id.DispatchSummarynameTv);
            TextView DispatchSummaryweightTv = convertView.FindViewById<TextView>(Resource.Id.DispatchSummaryweightTv);
            TextView DispatchSummarynumberTv = convertView.FindViewById<TextView>(Resource.Id.DispatchSummarynumberTv);
            CheckBox DispatchLoadCheckbox = convertView.FindViewById<CheckBox>(Resource.Id.DispatchLoadCheckbox);
            var aquisitionDetails = GetItem(position);
            DispatchSummarynameTv.Text = aquisitionDetails.FarmerName;
            // The weight is formatted with the invariant culture, so a net weight of 12.5 shows as
            // "12.5 Kgs" whatever the device locale is.
            DispatchSummarynumberTv.Text = aquisitionDetails.NetWeight.ToString(System.Globalization.CultureInfo.InvariantCulture) + " Kgs";
            // Adds the item if the checkbox is inflated ticked, and ticks the checkbox if the item
            // is already selected, before the handler is attached.
            if (DispatchLoadCheckbox.Checked)
            {
                if (!GetSelectedContainers.Contains(aquisitionDetails))
                    GetSelectedContainers.Add(aquisitionDetails);
            }
            if (!DispatchLoadCheckbox.Checked)
            {
                if (GetSelectedContainers.Contains(aquisitionDetails))
                    DispatchLoadCheckbox.Checked = true;
            }
            if (GetSelectedContainers.Contains(aquisitionDetails))
            {
                DispatchLoadCheckbox.Checked = true;
            }
            // The handler is attached only after the checkbox state has been set, so the ticks set
            // by code above it do not run it. The Contains checks keep an item from being added
            // twice or removed when it is absent.
            DispatchLoadCheckbox.CheckedChange += (object sender, CompoundButton.CheckedChangeEventArgs args) =>
            {
                if (args.IsChecked && !GetSelectedContainers.Contains(aquisitionDetails))
                {
                    GetSelectedContainers.Add(aquisitionDetails);
                }
                if (!args.IsChecked && GetSelectedContainers.Contains(aquisitionDetails))
                {
                    GetSelectedContainers.Remove(aquisitionDetails);
                }
            };
            return convertView;
        }

        /// <summary>
        /// The old selection is replaced, not extended, so items missing from acquisitions become
        /// unticked. A caller that kept a reference to the previous list will not see later taps.
        /// </summary>
        public void AddAll(List<FieldAquistionDetails> acquisitions)
        {
            GetSelectedContainers = new List<FieldAquistionDetails>();
            GetSelectedContainers.AddRange(acquisitions);
            NotifyDataSetChanged();
        }
        public void ReMoveAllSelected()
        {
            GetSelectedContainers = new List<FieldAquistionDetails>();
            NotifyDataSetChanged();
        }

        class ViewHolder : Java.Lang.Object
        {
            public TextView DispatchSummarynameTv { get; set; }
            public TextView DispatchSummaryweightTv { get; set; }
            public TextView DispatchSummarynumberTv { get; set; }
            public CheckBox DispatchLoadCheckbox { get; set; }
        }
    }
}
