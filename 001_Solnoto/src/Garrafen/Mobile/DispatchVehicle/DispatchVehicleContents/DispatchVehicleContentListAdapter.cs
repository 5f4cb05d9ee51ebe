/*
 * Draws loading summaries as read-only rows showing container number and weight in kilograms. A
 * centre header appears only on rows flagged IsTittle. Rows come from the data source passed to
 * Initialise and are reused through a view holder kept in the row's Tag.
 */
using System.Collections.Generic;
using System.Globalization;
using Garrafen.Core.Reports.DispatchReports;
using Android.Content;
using Android.Views;
using Mobile.Common.Core.Data;
using Mobile.Common.Core.Views;

using Android.Widget;
using Garrafen.Core.LoadVehicle;
using Java.Lang;
using Object = Java.Lang.Object;


namespace Garrafen.Mobile.DispatchVehicle.DispatchVehicleContents
{
	class DispatchVehicleContentListAdapter : FixedSizeListAdapter<LoadingSummary>
	{



		public List<LoadingSummary> GetSelectedContainers { get; set; }

		private readonly Context context;


		public DispatchVehicleContentListAdapter(Context context) : base(context)
		{
			this.context = context;
			GetSelectedContainers = new List<LoadingSummary>();
		}

		/// <summary>
		/// Every row is disabled, so no row can be tapped or selected.
		/// </summary>
		public override bool IsEnabled(int position)
		{
			return false;
		}


		public override View GetView(int position, View convertView, ViewGroup parent)
		{
			ViewHolder holder;
			// A null convertView means there is no recycled row, so a new row is inflated and its
			// three text views are cached in a holder.
			if (convertView == null)
			{
				LayoutInflater inflater = LayoutInflater.From(context);
				convertView = inflater.Inflate(Resource.Layout.row_dispatchcontent, null);

				var dispatchSummaryNT = convertView.FindViewById<TextView>(Resource.Id.dispatchsummaryNametextView);
				var dispatchSummaryWT = convertView.FindViewById<TextView>(Resource.Id.dispatchsummarytextView1);
				 var dispatchCentreTextView = convertView.FindViewById<TextView>(Resource.Id.dispatchCentreTextView);


                holder = new ViewHolder
				{
					DispatchSummarynameTv = dispatchSummaryNT,
					DispatchSummaryweightTv = dispatchSummaryWT,
					 CenterTextView = dispatchCentreTextView,

				};

				convertView.Tag = holder;
			}
			else
			{
				holder = convertView.Tag as ViewHolder;
			}
			var dispatchcontent = GetItem(position);
			// Visibility is set in both branches because a recycled row may still show the header
			// from the item it held before.
			if (dispatchcontent.IsTittle)
			{
				holder.CenterTextView.Visibility = ViewStates.Visible;
				holder.CenterTextView.Text = $"Centre: {dispatchcontent.CenterName}";

			}
			else
			{
				holder.CenterTextView.Visibility = ViewStates.Gone;
			}

			holder.DispatchSummarynameTv.Text = dispatchcontent.ContainerNo;
			// The invariant culture always writes a dot as the decimal separator whatever the
			// device locale. For example, 1234.5 shows as "1234.5 Kgs".
			holder.DispatchSummaryweightTv.Text = $"{dispatchcontent.Totalweight.ToString(CultureInfo.InvariantCulture)} {"Kgs"}";



			return convertView;
		}

		private class ViewHolder : Object
		{
			public TextView DispatchSummarynameTv { get; set; }

			public TextView DispatchSummaryweightTv { get; set; }

			public TextView DispatchSummarynumberTv { get; set; }

			public TextView CenterTextView { get; set; }

		}


	}



}
