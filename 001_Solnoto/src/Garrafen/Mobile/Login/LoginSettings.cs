/*
 * Persists the server and payment gateway URLs, the printer and weighing scale choices, the last
 * sync time and a default transporter as a SQLite row keyed by an auto-incremented integer.
 */
using Garrafen.Core.VehicleLoadingUnloading;
using Mobile.Common.Util;
using Newtonsoft.Json;
using SQLite.Net.Attributes;
using System;

namespace Garrafen.Mobile.Login
{
    public class LoginSettings
    {

        [PrimaryKey]
        [AutoIncrement]
        public int PrimaryKey { get; set; }
        public string ServerUrl { get; set; }
        public string PaymentGatewayUrl { get; set; }

        /// <summary>
        /// Each read deserializes TransPortercontent again and returns a new object, so changes to
        /// that object are not kept. Store new JSON in TransPortercontent instead.
        /// </summary>
        public TransPorterDetails DefaultTrans
        {
            get
            {
                return JsonConvert.DeserializeObject<TransPorterDetails>(TransPortercontent);
            }
        }
        public string TransPortercontent { get; set; }
        public string PaymentGatewaySubscriberId { get; set; }
        public string BluetoothPrinter { get; set; }
        public AgriPrinterType AgriPrinterType { get; set; }
        public PrinterType PrinterType { get; set; }
        public DateTime LastSyncTime { get; set; }
        public string WeighingScale { get; set; }
    }
}
