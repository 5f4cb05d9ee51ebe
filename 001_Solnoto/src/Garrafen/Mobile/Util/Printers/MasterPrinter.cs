/*
 * Prints one of five kinds of report on whichever Bluetooth printer model the login settings name.
 * Each public Print method stores its report object, records which kind it is and calls
 * DeterminePrinter, which picks the model's connect method from AgriPrinterType. That method
 * awaits EnsureDevice with the saved device name. It either routes a failure to
 * HandleBluetoothError or hands the printer to DoPrintReportJob, which builds the matching report
 * through GetReport and prints it on a thread-pool thread. Both callback fields must be set before
 * printing, since they are invoked without null checks.
 */
using System;
using System.Linq;
using Garrafen.Core;
using Garrafen.Core.Login;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Reports;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.Reports.LoadVehicleReports;
using Garrafen.Core.Reports.Receipts;
using Garrafen.Core.Storage;
using Garrafen.Mobile.Core.Reports;
using Garrafen.Mobile.Login;
using Garrafen.Mobile.Printers.Apex3;
using Garrafen.Mobile.Printers.ExtechS3750THS;
using Garrafen.Mobile.Printers.SPRT;
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.Widget;
using Solnoto.Core.Domain.Master.UserEntities;
using Solnoto.Mobile.Core.Reports;
using Mobile.Common.Core;
using Mobile.Common.Util;
using ToastLength = Android.Widget.ToastLength;

namespace Garrafen.Mobile.Util.Printers
{

    public class MasterPrinter
    {
        /// <summary>
        /// Invoked at the start of HandleBluetoothError, so on every connection or setup failure; a
        /// null value throws there.
        /// </summary>
        public OnPrintException OnPrintConnectionException;
        /// <summary>
        /// Invoked by DoPrintReportJob before the report is built; a null value throws there.
        /// </summary>
        public OnPrintJobStarted OnPrinterJobStarted;

        private User User;
        private readonly Activity _activity;
        /// <summary>
        /// Chooses the report in GetReport. Only the DTO field matching this value is read, and
        /// each field keeps the last report of its kind.
        /// </summary>
        private PrintableReport _printableReport;
        private LoginSettingsRepository _loginSettingsRepository;
        private Database _database;
        private string _query;
        private string _startDate;
        private string _endDate;

        private BaseApplication<MobileUser> _app;
        private PrintableReport _report;

        private AcquisitionReportDto _acquisitionReceipt;
        private LaodVehicleReportDto _loadLaodVehicleReportDto;
        private UnloadVehicleReportDto _unloadLaodVehicleReportDto;
        private DispatchReportDto _dispatchReport;
        private CloseOfDayRportDto _closeOfDayRport;

        public MasterPrinter(Activity activity, LoginSettingsRepository loginSettingsRepository)
        {
            this._activity = activity;
            this._loginSettingsRepository = loginSettingsRepository;
        }

        public MasterPrinter(BaseApplication<MobileUser> app, BaseActivity<MobileUser> activity, LoginSettingsRepository loginSettingsRepository)
        {
            _app = app;
            this._activity = activity;
            this._loginSettingsRepository = loginSettingsRepository;
        }

        public void PrintPurchaseReport(AcquisitionReportDto reportDto,MobileUser user)
        {
            _acquisitionReceipt = reportDto;
            _printableReport = PrintableReport.AcquisitionReport;
            User = (User)user;
            // All five Print methods pass zReport false, so the Z-Report refusal in
            // DeterminePrinter is not reached from them.
            DeterminePrinter(fiscal: false, report: true, zReport: false);
        }

        public void PrintLoadVehicleReport(LaodVehicleReportDto reportDto, MobileUser user)
        {
            _loadLaodVehicleReportDto = reportDto;
            _printableReport = PrintableReport.LoadVehicle;
            User = (User)user;
            DeterminePrinter(fiscal: false, report: true, zReport: false);
        }

        public void PrintUnLoadVehicleReport(UnloadVehicleReportDto reportDto, MobileUser user)
        {
            _unloadLaodVehicleReportDto = reportDto;
            _printableReport = PrintableReport.UnloadVehicle;
            User = (User)user;
            DeterminePrinter(fiscal: false, report: true, zReport: false);
        }

        public void PrintDispatchReport(DispatchReportDto reportDto, MobileUser user)
        {
            _dispatchReport = reportDto;
            _printableReport = PrintableReport.DispatchReport;
            User = (User) user;
            DeterminePrinter(fiscal: false, report: true, zReport: false);
        }

        public void PrintCloseOfDay(CloseOfDayRportDto reportDto, MobileUser user)
        {
            _closeOfDayRport = reportDto;
            _printableReport = PrintableReport.CloseOfDayPurchase;
            User = (User)user;
            DeterminePrinter(fiscal: false, report: true, zReport: false);
        }
        private void DeterminePrinter(bool fiscal, bool report, bool zReport)
        {
            var loginSettings = GetConfiguredPrinter(_loginSettingsRepository);

            // Each supported model is refused for Z-Reports or else connected by the device name
            // saved in BluetoothPrinter.
            switch (loginSettings.AgriPrinterType)
            {
                case AgriPrinterType.BluetoothDPP250:
                    if (zReport)
                    {
                        // This text is repeated as a case label in HandleBluetoothError, which
                        // switches on result.Message. Changing one copy without the other stops
                        // the alert from showing.
                        HandleBluetoothError(Result<string>.Failure("The selected printer does not support printing of Z-Reports", "The selected printer does not support printing of Z-Reports"));
                        break;
                    }
                    PrintUsingDPP250(loginSettings.BluetoothPrinter);
                    break;

                case AgriPrinterType.Sprt:
                    if (zReport)
                    {
                        HandleBluetoothError(Result<string>.Failure("The selected printer does not support printing of Z-Reports", "The selected printer does not support printing of Z-Reports"));
                        break;
                    }
                    PrintUsingSprt(loginSettings.BluetoothPrinter);
                    break;
                case AgriPrinterType.Apex3:
                    if (zReport)
                    {
                        HandleBluetoothError(Result<string>.Failure("The selected printer does not support printing of Z-Reports", "The selected printer does not support printing of Z-Reports"));
                        break;
                    }
                    PrintUsingApex3(loginSettings.BluetoothPrinter);
                    break;
                case AgriPrinterType.ExtechS3750THS:
                    if (zReport)
                    {
                        HandleBluetoothError(Result<string>.Failure("The selected printer does not support printing of Z-Reports", "The selected printer does not support printing of Z-Reports"));
                        break;
                    }
                    PrintUsingExtechS3750Ths(loginSettings.BluetoothPrinter);
                    break;
                default:
                    // Also covers AgriPrinterType.None, which BluetoothPrinterSetup saves for its
                    // None row.
                    HandleBluetoothError(Result<string>.Failure("No Printer has been set up. Go to settings from the side bar and choose a printer. Also ensure that you have only one type of printer paired to the phone. e.g. Having two DPP-250s paired to your phone will prevent the app from knowing which printer to use", "No Printer has been set up. Go to settings from the side bar and choose a printer. Also ensure that you have only one type of printer paired to the phone. e.g. Having two DPP-250s paired to your phone will prevent the app from knowing which printer to use"));
                    break;
            }

        }

        private void DoPrintReportJob(IPrinter printer)
        {
            OnPrinterJobStarted();
            var report = GetReport(printer);

            report.OnPrintException += (exception) =>
            {
                // OnPrintException is raised from the worker thread, and a Toast must be shown
                // from the UI thread.
                _activity.RunOnUiThread(() =>
                {

                    var str = $"Error during printing\n\n {exception} ";
                    Toast.MakeText(_activity, str, ToastLength.Long).Show();

                });
            };

            // This method returns as soon as the work is queued, before printing finishes.
            System.Threading.ThreadPool.QueueUserWorkItem(o =>
            {
                report.Print();
            });
        }

        private BaseReport GetReport(IPrinter printer)
        {
            // Matches the kind set by the Print method. CloseOfDayReceiptReportPrint takes the
            // database before the printer, unlike the others.
            switch (_printableReport)
            {

                case PrintableReport.AcquisitionReport:
                    return new AcquisitionReceiptReport(printer, _database, _acquisitionReceipt);
   
                case PrintableReport.LoadVehicle:
                    return new LoadVehicleReportPrint(printer, _database, _loadLaodVehicleReportDto);
                case PrintableReport.DispatchReport:
                    return new DispatchReportPrint(printer, _database,_dispatchReport);
                case PrintableReport.CloseOfDayPurchase:
                    return new CloseOfDayReceiptReportPrint(_database, printer, _closeOfDayRport);
                case PrintableReport.UnloadVehicle:
                    return new UnloadReportPrint(printer, _database, _unloadLaodVehicleReportDto);
            }
            return null;
        }

        private async void PrintUsingDPP250(string name)
        {
            try
            {
                // EnsureDevice and the rest of this method sit inside the outer try, so any
                // exception is written to the console and the user sees no alert.
                var dpp = new Dpp250Printer();
                var result = await dpp.EnsureDevice(name);

                if (!result.WasSuccessful())
                {
                    HandleBluetoothError(result);
                    return;
                }
                // The toast has its own try so a failure to show it does not stop the print job.
                try
                {
                    Toast.MakeText(_activity, "Printing...", ToastLength.Long).Show();
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                }

                DoPrintReportJob(dpp);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);

            }
        }

        private async void PrintUsingSprt(string name)
        {
            // Unlike the DPP-250 path, this and the other two models show a connecting toast first
            // and have no surrounding try.
            var dpp = new SprtPrinter();

            Toast.MakeText(_activity, $"Connecting to SPRT Printer {name}...", ToastLength.Short).Show();
            var result = await dpp.EnsureDevice(name);

            if (!result.WasSuccessful())
            {
                HandleBluetoothError(result);
            }
            else
            {
                Toast.MakeText(_activity, "Printing...", ToastLength.Long).Show();

                DoPrintReportJob(dpp);
            }
          
        }

        private async void PrintUsingApex3(string name)
        {
           
            var dpp = new Apex3();

            Toast.MakeText(_activity, $"Connecting to Apex3 Printer {name}...", ToastLength.Short).Show();
            var result = await dpp.EnsureDevice(name);

            if (!result.WasSuccessful())
            {
                HandleBluetoothError(result);
            }
            else
            {
                Toast.MakeText(_activity, "Printing...", ToastLength.Long).Show();

                DoPrintReportJob(dpp);
            }

        }

        private async void PrintUsingExtechS3750Ths(string name)
        {
            var extechS3750Ths = new Extech3750Ths();
            Toast.MakeText(_activity, $"Connecting to ExtechS3750Ths Printer {name}...", ToastLength.Short).Show();
            var result = await extechS3750Ths.EnsureDevice(name);

            if (!result.WasSuccessful())
            {
                HandleBluetoothError(result);
            }
            else
            {
                Toast.MakeText(_activity, "Printing...", ToastLength.Long).Show();

                DoPrintReportJob(extechS3750Ths);
            }

        }

        /// <summary>
        /// Reads the settings on each print, so a printer saved by either setup dialog takes effect
        /// on the next print.
        /// </summary>
        public static LoginSettings GetConfiguredPrinter(LoginSettingsRepository loginSettingsRepository)
        {
            return loginSettingsRepository.GetSettings();
        }

        private void HandleBluetoothError(Result<string> result)
        {
            // Called for every failure, whether or not a case below matches.
            OnPrintConnectionException();
            Console.WriteLine("Bluetooth Result: {0}", result.Message);
            // Matches the whole message text exactly; a message with no case here is only logged.
            switch (result.Message)
            {
                case "Bluetooth needs to enabled on this device. Please switch on the printer as well":
                    // Asks the system to turn Bluetooth on; the result returns to the activity
                    // with request code 1.
                    _activity.StartActivityForResult(new Intent(BluetoothAdapter.ActionRequestEnable), 1);
                    break;
                case "Unable to find bluetooth device {0}. It may be switched off or not paired to the phone":
                    // The alert shows result.Value under the error title.
                    AlertDialog dlg = new ErrorAlertBuilder(_activity).Build(result.Value, result.Exception,
                        Resource.String.gp_alert_title_error);
                    dlg.Show();
                    break;
                case "Bluetooth is not supported on this device":
                    AlertDialog dlg1 = new ErrorAlertBuilder(_activity).Build(result.Value, result.Exception,
                        Resource.String.gp_alert_title_error);
                    dlg1.Show();
                    break;
                case "No Printer has been set up. Go to settings from the side bar and choose a printer. Also ensure that you have only one type of printer paired to the phone. e.g. Having two DPP-250s paired to your phone will prevent the app from knowing which printer to use":
                    AlertDialog dlg2 = new ErrorAlertBuilder(_activity).Build(result.Value, result.Exception,
                        Resource.String.gp_alert_title_error);
                    dlg2.Show();
                    break;
                case "The selected printer does not support printing of Z-Reports":
                    AlertDialog dlg3 = new ErrorAlertBuilder(_activity).Build(result.Value, result.Exception,
                        Resource.String.gp_alert_title_error);
                    dlg3.Show();
                    break;
            }
        }
    }
}
