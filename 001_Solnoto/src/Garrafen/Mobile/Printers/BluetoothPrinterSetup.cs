/*
 * Shows a single-choice list of printer models in an alert dialog and writes the pick into the
 * login settings. The constructor loads the settings once, and Setup passes the label-to-type map
 * from SupportedPrinters to ShowSupportedDevices. ShowSupportedDevices builds, shows and returns a
 * new AlertDialog rather than this Dialog instance. A row click only changes the in-memory
 * settings, setting PrinterType from the map and AgriPrinterType from the row position. Nothing is
 * persisted until the save button is tapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Garrafen.Core;
using Garrafen.Core.Login;
using Garrafen.Mobile.Login;
using Mobile.Common.Util;

namespace Garrafen.Mobile.Printers
{
    public class BluetoothPrinterSetup : Dialog
    {
        private readonly Context _context;
        private readonly LoginSettingsRepository _repository;
        private readonly LoginSettings _settings;

        public BluetoothPrinterSetup(Context context,LoginSettingsRepository repository) : base(new ContextThemeWrapper(context, Resource.Style.AppCompatAlertDialogStyle))
        {
            RequestWindowFeature((int)WindowFeatures.NoTitle);
            _context = context;
            _repository = repository;
            // Loaded once here. Every later click edits this same object, and the repository sees
            // the changes only when the save button calls Save.
            _settings = _repository.GetSettings();
        }

        public Dialog Setup()
        {
            return ShowSupportedDevices(SupportedPrinters());
        }

        private Dialog ShowSupportedDevices(Dictionary<string,PrinterType> supportedPrinters)
        {
            LayoutInflater inflater = LayoutInflater.From(_context);

            View view = inflater.Inflate(Resource.Layout.layout_devices, null);

            // The list copies the dictionary's keys, so the click handler reads a row's label back
            // from this same list by position.
            var allAvailablePrinters = new List<string>(supportedPrinters.Keys);
            var adapter = new ArrayAdapter<String>(_context,Android.Resource.Layout.SimpleListItemSingleChoice,Android.Resource.Id.Text1, allAvailablePrinters);

            var listView = view.FindViewById<ListView>(Resource.Id.list);
            var headerTextView = view.FindViewById<TextView>(Resource.Id.supportedPrintersTextView);
            headerTextView.Text = _context.GetString(Resource.String.supported_printers);

            listView.Adapter = adapter;
            listView.ChoiceMode = ChoiceMode.Single;

            // The rows follow the type's values (see the switch below), so the saved type checks
            // its row.
            listView.SetItemChecked((int)_settings.AgriPrinterType, true);

            var builder = new AlertDialog.Builder(_context);

            builder.SetView(view);
            var dialog = builder.Create();
            dialog.Show();

            listView.ItemClick += (sender, args) =>
            {
                var index = args.Position;
                var chosenPrinter = allAvailablePrinters.ElementAt(index);
                // Only the model is chosen here; the device name is the one DefaultPrinterSetUp
                // saves from the paired devices.
                PrinterType printer;
                if (supportedPrinters.TryGetValue(chosenPrinter, out printer))
                {
                    _settings.PrinterType = printer;
                }

                AgriPrinterType chosenAgriPrinter = AgriPrinterType.BluetoothDPP250;

                // The switch goes by row position, not by label text, so the label order in
                // SupportedPrinters and the case order here must stay in step. Example: tapping
                // the fifth row (index 4, "None") saves AgriPrinterType.None. An index with no
                // case keeps BluetoothDPP250.
                switch (index)
                {
                    case 0:
                        chosenAgriPrinter = AgriPrinterType.BluetoothDPP250;
                        break;

                    case 1:
                        chosenAgriPrinter = AgriPrinterType.Sprt;
                        break;

                    case 2:
                        chosenAgriPrinter = AgriPrinterType.Apex3;
                        break;

                    case 3:
                        chosenAgriPrinter = AgriPrinterType.ExtechS3750THS;
                        break;

                    case 4:
                        chosenAgriPrinter = AgriPrinterType.None;
                        break;

                }
                _settings.AgriPrinterType = chosenAgriPrinter;

               
            };

            var btnScan = view.FindViewById<Button>(Resource.Id.savePrinter);

            // Dismisses, reports success, then saves the settings as the row clicks left them.
            // With no row tapped, the settings loaded in the constructor are saved back unchanged.
            btnScan.Click += (s, e) =>
            {
                dialog.Dismiss();
                Toast.MakeText(_context,"Printer has been saved", ToastLength.Long).Show();
                _repository.Save(_settings);
            };

            return dialog;
        }

        /// <summary>
        /// A new dictionary is built on each call, so no caller shares or mutates another's
        /// instance.
        /// </summary>
        private static Dictionary<string, PrinterType> SupportedPrinters()
        {
            // The keys are the list labels. Every entry maps to ReceiptPrinter.
            var dict = new Dictionary<string, PrinterType>()
            {
                {"DPP-250", PrinterType.ReceiptPrinter},
                {"Sprt", PrinterType.ReceiptPrinter},
                {"APEX3", PrinterType.ReceiptPrinter},
                {"EXTECH PRINTER", PrinterType.ReceiptPrinter},
                {"None", PrinterType.ReceiptPrinter},
            };

            return dict;

        }


    }
}
