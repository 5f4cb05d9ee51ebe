/*
 * Collects a new farmer's details on a form and submits them in the background, clearing the form
 * only after a confirmed success. Building the views looks up the input fields, resolves the login
 * settings repository and shows an accept button; the birth-date button opens a date picker.
 * Tapping accept runs IsValid, checks network access, builds a new farmer record from the field
 * texts and the picked birth date, and starts AddFarmerTask. The task blocks the screen with a
 * progress dialog and passes the farmer and login settings to AddFarmerProcessor on a worker
 * thread. Back on the UI thread, it shows the outcome in a dialog whose OK button calls
 * ClearFields when the farmer was added.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using Mobile.Common;
using ProgressDialog = Android.App.ProgressDialog;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Login;
using Solnoto.Core.Domain.Master.SupplierEntities;
using Garrafen.Core.Farmers;
using System.Collections.Generic;
using Solnoto.Core.ClientApp.CommandResults;
using Mobile.Common.Util;
using System.Linq;
using Solnoto.Core.Domain.Master;
using Solnoto.Core.Repository.Master;
using MobileUser = Garrafen.Core.MasterData.Entities.MobileUser;

namespace Garrafen.Mobile.Farmers {
    public class AddFarmerFragment : BaseFragment<MobileUser>  
    {
        /// <summary>
        /// Keeps DateTime's default value (year 1) until a date that passes the ten-year check is
        /// picked, and ClearFields does not reset it.
        /// </summary>
        private DateTime _dobDateTime;
        private Button _doButton;
        private IFarmerRepository _farmerRepository;
        private EditText _firstname;
        private LoginSettingsRepository _loginSettingsRepository;
        private EditText _secondname;
        private EditText _sirname;
        private EditText _code;
        private EditText _phone;
        private EditText _postaladdress;
        private EditText _physicaladdress;
        private EditText _idnumber;

        public AddFarmerFragment()
            : base(true) {}

        public override void CreateChildViews(View parent, Android.OS.Bundle bundle)
        {
            _farmerRepository = Resolve<IFarmerRepository>();
            SetUpViews(parent);
            SetTitle("Add Farmer");
        }

        private void SetUpViews(View parent) {
            _firstname = parent.FindViewById<EditText>(Resource.Id.firstnameEt);
            _secondname = parent.FindViewById<EditText>(Resource.Id.secondnameEt);
            _sirname = parent.FindViewById<EditText>(Resource.Id.sirnameEt);
            _code = parent.FindViewById<EditText>(Resource.Id.codeEt);
            _phone = parent.FindViewById<EditText>(Resource.Id.phoneEt);
            _postaladdress = parent.FindViewById<EditText>(Resource.Id.postaladdressEt);
            _physicaladdress = parent.FindViewById<EditText>(Resource.Id.physicaladdressEt);
            _idnumber = parent.FindViewById<EditText>(Resource.Id.idnumberEt);
            _doButton = parent.FindViewById<Button>(Resource.Id.dobButton);
            // This repository is passed to AddFarmerTask on each submission.
            _loginSettingsRepository = Resolve<LoginSettingsRepository>();
            SetupFab(Resource.Drawable.Accept);
            ShowFab();
            _doButton.Click += (a, b) => { ShowDatePickerDialog(); };
        }

        /// <summary>
        /// The picker opens on today's date. DatePickerDialog takes a zero-based month, so March is
        /// passed as 2.
        /// </summary>
        private void ShowDatePickerDialog() {
            var date = DateTime.Now;
            new DatePickerDialog(Context, (sender, e) => {
                var selectedDate = e.Date;
                try {
                    // The dd-MM-yyyy format turns 5 March 1990 into "05-03-1990", which is the
                    // text shown on the button.
                    var formattedDate = selectedDate.ToString("dd-MM-yyyy");
                    // Only dates at least 3650 days (about ten years) before now are accepted;
                    // later dates leave the current birth date and button text unchanged.
                    if (selectedDate <= DateTime.UtcNow.Subtract(new TimeSpan(3650, 0, 0, 0))) {
                        _dobDateTime = selectedDate;
                        _doButton.Text = string.Format("   D.O.B: {0}", formattedDate);
                    }
                    else {
                        Toast.MakeText(Context, "Oops! Invalid date!", ToastLength.Long).Show();
                    }
                }
                catch (FormatException ex) {
                    Console.WriteLine(ex.StackTrace);
                }
            }, date.Year, date.Month - 1, date.Day).Show();
        }

        /// <summary>
        /// Validation runs first, so field errors show even when offline; the network check
        /// follows, so nothing is submitted without connectivity.
        /// </summary>
        protected override void OnFabClicked() 
        {
            if (!IsValid ()) {
                return;
            }

            if (!Activity.App.IsNetworkAvailable()) {
                new AlertDialog.Builder(Activity).SetTitle("Oops!").SetNeutralButton("OK", (sender, args) => {
                }).SetMessage("No Internet Access, Please try later").Show();
                return;
            }

            // A fresh Guid is made on each tap, so submitting the same details again gives a
            // separate record id. DateCreated is UTC plus a fixed three hours, whatever the
            // device's time zone. Middle name and both address lines are not checked by IsValid
            // and may be empty.
            var farmer = new MobileFarmer
            {
                Id = Guid.NewGuid(),
                Code = _code.Text,
                DateCreated = DateTime.UtcNow.AddHours(3),
                PersonalDetailsFirstName = _firstname.Text,
                PersonalDetailsMiddleName = _secondname.Text,
                PersonalDetailsSurname = _sirname.Text,
                PhysicalLineItem1 = _physicaladdress.Text,
                PostalAddressLineItem1 = _postaladdress.Text,
                Status = EntityStatus.New,
                PersonalDetailsDateOfBirth = _dobDateTime,
                PersonalDetailsNationalIdNumber = _idnumber.Text,
                PersonalDetailsMobileNo = _phone.Text,
                Centres = ""
            };
            // BuyingCentres starts as an empty list.
            farmer.BuyingCentres = new List<FarmerCentre>();
            // ClearFields is passed as a callback so the task can clear the form only after the
            // user acknowledges success.
            var addFarmerTask = new AddFarmerTask(Activity, _loginSettingsRepository, farmer,
                () => ClearFields());
            addFarmerTask.Execute();
        }

        /// <summary>
        /// Checks fields in a fixed order and stops at the first failure, setting an error on that
        /// field only: with first name and phone both empty, only first name is flagged. First
        /// name, surname, code and phone are required; the ID number is optional but, if given,
        /// must be exactly 8 characters.
        /// </summary>
        public bool IsValid()
        {
            if (string.IsNullOrEmpty(_firstname.Text))
            {
                _firstname.Error = "Required Field";
                return false;
            }

            if (string.IsNullOrEmpty(_sirname.Text))
            {
                _sirname.Error = "Required Field";
                return false;
            }

            if (string.IsNullOrEmpty(_code.Text))
            {
                _code.Error = "Required Field";
                return false;
            }

            if (!string.IsNullOrEmpty(_idnumber.Text) && _idnumber.Text.Length != 8)
            {
                _idnumber.Error = "Invalid id number";
                return false;
            }

            if (string.IsNullOrEmpty(_phone.Text))
            {
                _phone.Error = "Required Field";
                return false;
            }

            var test = 0.0;
            // The phone must parse as a double and be at least 9 characters long: "123456789"
            // passes, "12345678" fails on length, and "1234-56789" fails to parse.
            if ((!double.TryParse(_phone.Text, out test)) || _phone.Text.Length < 9)
            {
                _phone.Error = "Invalid number";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resets the texts and the button label but not _dobDateTime, so a later submission
        /// without picking a new date reuses the previous birth date.
        /// </summary>
        public void ClearFields()
        {
            _firstname.Text = "";
            _secondname.Text = "";
            _sirname.Text = "";
            _code.Text = "";
            _phone.Text = "";
            _postaladdress.Text = "";
            _physicaladdress.Text = "";
            _idnumber.Text = "";
            _doButton.Text = "     D.O.B    ";
        }

        /// <summary>
        /// As an Android AsyncTask, OnPreExecute and OnPostExecute run on the UI thread and
        /// DoInBackground runs on a worker thread.
        /// </summary>
        internal class AddFarmerTask : AsyncTask {
            private readonly Action _addFarmerFragment;
            private readonly AddFarmerProcessor _addFarmerProcessor;
            private readonly Context _context;
            private readonly Farmer _farmer;
            private readonly LoginSettingsRepository _loginSettingsRepository;
            private ProgressDialog _progressDialog;

            public AddFarmerTask(Context context, LoginSettingsRepository repository, Farmer farmer, Action addfarmerAction) {
                _context = context;
                _addFarmerProcessor = new AddFarmerProcessor();
                _loginSettingsRepository = repository;
                _farmer = farmer;
                _addFarmerFragment = addfarmerAction;
            }

            protected override void OnPreExecute() {
                base.OnPreExecute();
                // Made non-cancelable so the user cannot dismiss it while the request is in
                // flight.
                _progressDialog = ProgressDialog.Show(_context, "Submitting request", "Please wait...");
                _progressDialog.SetCancelable(false);
            }

            protected override Java.Lang.Object DoInBackground(params Java.Lang.Object[] @params) {
                // The result carries a Value with a Success flag, plus a Message used when that
                // flag is false.
                var result = _addFarmerProcessor.Process(_farmer, _loginSettingsRepository);

                if (result.Value.Success) {
                    // The returned string is wrapped as a Java object and cast back to string in
                    // OnPostExecute, which looks for "Success" in it.
                    return "Success ";
                }
                // On failure the message is passed on with trailing spaces; OnPostExecute shows it
                // unchanged only if it contains "Error:".
                return string.Format("{0}  ", result.Message);
            }

            protected override void OnPostExecute(Java.Lang.Object result) {
                base.OnPostExecute(result);
                _progressDialog.Hide();
                // This default text is shown when the result neither contains "Success" nor
                // carries "Error:".
                var success = "Error Failed to add farmer. Check details and try again";

                if (((string)result).Contains("Success")) {
                    success = "Farmer Added successfully";
                }

                // This check runs after the success test, so a result containing both words shows
                // the raw result text.
                if (((string)result).Contains("Error:")) {
                    success = (string) result;
                }

                // The dialog's OK button clears the form only for the success message; on failure,
                // the entered details stay so they can be corrected.
                new AlertDialog.Builder(_context).SetTitle("Action Result").SetNeutralButton("OK", (sender, args) => {
                    if (success.Contains("Farmer Added successfully")) {
                        _addFarmerFragment();
                    }
                }).SetMessage(success).Show();
            }

        }
    }
}
