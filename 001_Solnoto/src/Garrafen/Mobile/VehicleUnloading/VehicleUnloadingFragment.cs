/*
 * Records part of a vehicle's load being unloaded, as a sale, a transfer to another vehicle or a
 * diversion to another hub. On creation it shows the vehicle's remaining net weight, worked out
 * from its saved loadings and unloadings, along with the commodity and grade of its first loading.
 * The transfer type spinner chooses what the single comment field means. The done button checks
 * both fields and builds an UnloadingSummary with a fresh document reference. It then prints it,
 * saves it, updates the vehicle's dispatch net and shows a dialog that can reprint or return to
 * the routes screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Solnoto.Core.Domain.Transactional;
using Garrafen.Core.Dispatch;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.MasterData.Repositories;
using Garrafen.Core.ReferenceGeneretor;
using Garrafen.Core.Reports.LoadVehicleReports;
using Garrafen.Core.Reports.Receipts;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Routes;
using Mobile.Common;
using Garrafen.Core.VehicleLoadingUnloading;
using Solnoto.Core.Domain.Master.CostCentreEntities;
using Solnoto.Core.Repository.Master.CostCentreRepositories;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.VehicleUnloading;
using Garrafen.Mobile.Util.Printers;

namespace Garrafen.Mobile.VehicleUnloading
{
    public class VehicleUnloadingFragment : BaseFragment<MobileUser>
    {
        EditText _comment;
        EditText _weight;
        Spinner _transfarTypeSpinner;
         /// <summary>
         /// This is set only by the spinner handler and read when an unloading is saved and
         /// described.
         /// </summary>
         VehicleUnloadingTransferType _transferType;
        VehicleLoadSummaryRepository _vehicleLoadSummaryRepository;
        IVehicleProcessingHelper _vehicleProcessingHelper;
        VehicleSummary _vehicleSummary;
        TextView _vehicleTextView;
        TextView _commodityTextView;
        TextView _commentLabel;
        TextView _netWeighTextView;
        /// <summary>
        /// These are filled from the vehicle's first loading and copied into every unloading saved
        /// from this screen.
        /// </summary>
        string Commodity, Grade;
        /// <summary>
        /// This keeps the submitted comment text after the field is cleared, because MapReason
        /// reads it when the result dialog is built.
        /// </summary>
        string comment = "";

        public VehicleUnloadingFragment() : base(true)
        { }

        public override void CreateChildViews(View parent, Bundle bundle)
        {
            // Widgets are bound first, and the summary and repository are set before
            // DisplayDataOnWidgets, which reads all of them.
            InitilizeWidgets(parent);
            SetupFab(Resource.Drawable.done);
            ShowFab();
            SetTitle("UnLoad Vehicle");
            _vehicleSummary = App.Get<VehicleSummary>();
            _vehicleLoadSummaryRepository = Resolve<VehicleLoadSummaryRepository>();
            DisplayDataOnWidgets();

        }

        private void InitilizeWidgets(View parent)
        {
            _vehicleTextView = parent.FindViewById<TextView>(Resource.Id.vehicleTextView);
            _commodityTextView = parent.FindViewById<TextView>(Resource.Id.commodityTextview);
            _commentLabel = parent.FindViewById<TextView>(Resource.Id.commentLabel);
            _comment = parent.FindViewById<EditText>(Resource.Id.comment);
            _weight = parent.FindViewById<EditText>(Resource.Id.weight);
            _transfarTypeSpinner = parent.FindViewById<Spinner>(Resource.Id.transferTypeSpinner);
            _netWeighTextView = parent.FindViewById<TextView>(Resource.Id.netweighttextview);
            // The spinner positions 0 to 3 map to None, ForSale, ToOtherVehicle and ToOtherHub in
            // the handler below.
            var adapter = new List<string>() { "--Select TransferType--", "Sales", "Other Vehicle", "Diversion" };
            var transferTypeSpinnerAdapter = new ArrayAdapter<string>(Activity, Resource.Layout.spinner_item, adapter);
            _transfarTypeSpinner.Adapter = transferTypeSpinnerAdapter;
            _transfarTypeSpinner.ItemSelected += (e, args) =>
            {
                switch (args.Position)
                {
                    default:
                        break;

                    // With no type chosen, the comment field is hidden.
                    case 0:
                        _commentLabel.Visibility = ViewStates.Gone;
                        _comment.Visibility = ViewStates.Gone;
                        _transferType = VehicleUnloadingTransferType.None;
                        break;

                    // For a sale the comment field holds a signed whole-number price, which
                    // MapReason shows as the price per Kg.
                    case 1:
                        _commentLabel.Visibility = ViewStates.Visible;
                        _comment.Visibility = ViewStates.Visible;
                        _commentLabel.Text = "Selling Price:";
                        _transferType = VehicleUnloadingTransferType.ForSale;
                        _comment.InputType = Android.Text.InputTypes.ClassNumber | Android.Text.InputTypes.NumberFlagSigned;
                        break;

                    // For a vehicle transfer the comment holds the other vehicle's registration,
                    // typed in capitals.
                    case 2:
                        _commentLabel.Visibility = ViewStates.Visible;
                        _comment.Visibility = ViewStates.Visible;
                        _commentLabel.Text = "Vehicle Reg Number:";
                        _transferType = VehicleUnloadingTransferType.ToOtherVehicle;
                        _comment.InputType = Android.Text.InputTypes.ClassText | Android.Text.InputTypes.TextFlagCapCharacters;
                        break;

                    // For a diversion the comment holds the receiving hub's name as plain text.
                    case 3:
                        _commentLabel.Visibility = ViewStates.Visible;
                        _comment.Visibility = ViewStates.Visible;
                        _transferType = VehicleUnloadingTransferType.ToOtherHub;
                        _commentLabel.Text = "Hub Name:";
                        _comment.InputType = Android.Text.InputTypes.ClassText;
                        break;
                }
            };
        }

        private void DisplayDataOnWidgets()
        {
            // Loadings and unloadings are both looked up by the vehicle's TransPorterId.
            var vehicleSummaries = _vehicleLoadSummaryRepository.GetLoadingsByVehicleId(_vehicleSummary.TransPorterId);
            // Net weight is the sum of all loading totals minus all unloaded weights; for example,
            // loadings of 500 and 300 with an unloading of 200 show "600 Kgs".
            var netWeight = vehicleSummaries.Sum(s => s.VehicleLoadingDocument.TotalWeight) - _vehicleLoadSummaryRepository.GetUnLoadingsByVehicleId(_vehicleSummary.TransPorterId).Sum(s => s.UnloadedWeight);
            // At least one loading must exist for this vehicle, because the first loading's
            // commodity and grade are read directly.
            Commodity = vehicleSummaries.FirstOrDefault().VehicleLoadingDocument.Commodity.Name;
            Grade = vehicleSummaries.FirstOrDefault().VehicleLoadingDocument.CommodityGrade.Name;
            _vehicleProcessingHelper = Resolve<IVehicleProcessingHelper>();
            _vehicleTextView.Text = _vehicleSummary.VehicleRegistrationNo;
            _netWeighTextView.Text = string.Format("{0} Kgs", netWeight);
            _commodityTextView.Text = Commodity + " " + Grade;
        }

        void UpdateNetWeight(decimal deductedWeight)
        {
            decimal netWeight = 0;
            // The number is read back from the label by removing "Kgs"; for example, "600 Kgs"
            // becomes 600, and unparseable text gives 0.
            decimal.TryParse(_netWeighTextView.Text.Trim().Replace("Kgs", "").Trim(), out netWeight);
            netWeight = netWeight - deductedWeight;
            // A result below zero is shown as "0 Kgs"; for example, 600 minus 250 shows "350 Kgs",
            // while 600 minus 700 shows "0 Kgs".
            _netWeighTextView.Text = (netWeight < 0 ? "0 Kgs" : string.Format("{0} Kgs", netWeight));
        }


        protected override void OnFabClicked()
        {
            base.OnFabClicked();
            // The weight is checked before the comment, so only the first empty field gets an
            // error at a time.
            if (!(ValidateSelectedWeight(_weight)))
            {
                _weight.Error = "Please enter weight";
                return;
            }
            // The comment is hidden and usually empty while position 0 is selected, so this check
            // normally stops a save until a transfer type is chosen and filled in.
            if(String.IsNullOrEmpty(_comment.Text))
            {
                _comment.Error = "Cannot be empty";
                return;
            }
            decimal weight; 
            // A weight that does not parse becomes 0.
            decimal.TryParse(_weight.Text, out weight);
            var clerk = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(), User.Id);
            // The comment is copied before the fields are cleared, so the summary and the dialog
            // text still see it.
            comment = _comment.Text;
            _comment.Text = "";
            _weight.Text = "";
            // This only changes the label; the stored net is updated after saving, below.
            UpdateNetWeight(weight);
            // The document reference is the next value in the VehicleUnloading sequence for the
            // clerk's cost centre code, and both the printout and the saved summary use it.
            var docRef = Resolve<ReferenceGenerationService>().GetNextReference(clerk.CostCentreCode, SequenceName.VehicleUnloading);
            var summary = new UnloadingSummary
            {
                UnloadedWeight = weight,
                CommodityGrade = Grade,
                CommodityName = Commodity,
                Comment = comment,
                IsForSale = _transferType == VehicleUnloadingTransferType.ForSale,
                TransferType = _transferType,
                Id = Guid.NewGuid(),
                VehicleId = _vehicleSummary.TransPorterId,
                DocRef = docRef
            };
            // Printing happens before the save; Print returns at once when no printer is set, and
            // the save still follows.
            Print(docRef, clerk, summary);
            _vehicleLoadSummaryRepository.SaveUnloading(summary);
            // This reduces the vehicle's dispatch net by the same weight that was just subtracted
            // from the label.
            _vehicleLoadSummaryRepository.UpdateVehicleLoadDispatchNetForUnloading(summary.VehicleId, weight);
            // The first callback clears the app cache and returns to the routes screen, the second
            // does nothing, and the third reprints the same reference and summary.
            UnloadAlertDialog(View, "Transaction Sucsessful", string.Format("{0} Kg(s) Unloaded {1}", weight, MapReason(_transferType)),
             () =>
             {
                 App.ClearCache();
                 Activity.ShowRootFragment(typeof(RoutesFragment));
             }
             , () =>
             {

             },
             () =>
             {
                 Print(docRef, clerk, summary);
             }
             );
        }
        bool ValidateSelectedWeight(EditText weightEditText)
        {
            return !String.IsNullOrEmpty(weightEditText.Text);
        }
        /// <summary>
        /// The reason text is built from the transfer type and the saved comment; for example,
        /// ForSale with comment 40 gives " For sale  (sold at ksh 40) per Kg", and None gives an
        /// empty string.
        /// </summary>
        string MapReason(VehicleUnloadingTransferType transfarTransferType)
        {
            var reason = "";
            switch (transfarTransferType)
            {
                case VehicleUnloadingTransferType.ForSale:
                    reason = string.Format(" For sale  (sold at ksh {0}) per Kg", comment);
                    break;
                case VehicleUnloadingTransferType.ToOtherHub:
                    reason = string.Format("Diverted to ( {0}) Hub", comment);
                    break;
                case VehicleUnloadingTransferType.ToOtherVehicle:
                    reason = string.Format("for Transfer to Another vehicle ( {0})", comment);
                    break;
            }
            return reason;
        }
        /// <summary>
        /// The report's clerk name comes from the clerk passed in, while the hub is found through
        /// the current user's clerk record and its parent cost centre.
        /// </summary>
        public void Print(string docRef, PurchasingClerk purchasingClerk, UnloadingSummary summary)
        {
            if (!Activity.IsPrinterSet())
            {
                return;
            }
            var loginSettingsRespository = Resolve<Garrafen.Core.Login.LoginSettingsRepository>();
            PurchasingClerk clerk = Resolve<IPurchasingClerkRepository>().GetByUserId(Resolve<Database>(), User.Id);
            var hub = Resolve<IHubRepository>().GetById(clerk.ParentCostCentre.Id, false);
            var hubDetails = new HubDetails
            {
                Name = hub.Name,
                ClerkName = purchasingClerk.Name,
                CompanyName = hub.ParentCostCentre.CostCentreName
            };
            // The report holds only this one unloading, together with the vehicle registration,
            // the document reference and the hub details.
            var resportDto = UnloadVehicleReportDto.GenerateforVehicleUnLoading(new List<UnloadingSummary>() { summary}, _vehicleSummary.VehicleRegistrationNo, docRef, hubDetails, purchasingClerk.Name);
            var printer = new MasterPrinter(App, Activity, loginSettingsRespository);
            printer.OnPrinterJobStarted += () => { };

            printer.OnPrintConnectionException += () =>
            {

            };
            printer.PrintUnLoadVehicleReport(resportDto, User);
        }

    }


}
