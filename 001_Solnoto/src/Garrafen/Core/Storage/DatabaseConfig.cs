/*
 * Keeps two fixed lists of record types for mobile storage, one transient and one permanent, and
 * exposes them through two static methods. GetTransientTypes returns the transient list on its
 * own. GetPersistentTypes returns the transient list followed by the permanent list. Many types
 * sit in both lists, and MobileUser appears twice in the transient list, so the combined sequence
 * contains repeats unless the caller removes them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Garrafen.Core.Dispatch;
using Garrafen.Core.CumulativeMonthlyToDate;
using Garrafen.Core.Error;
using Garrafen.Core.MasterData;
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.ReferenceGeneretor;
using Garrafen.Core.Reports.DispatchReports;
using Garrafen.Core.VehicleLoadingUnloading;
using Garrafen.Core.LoadVehicle;
using Garrafen.Core.TransactionalOptimisation.FieldAcquisition;
using Garrafen.Mobile.Core.GPS;
using Garrafen.Mobile.Core.Sync;
using Garrafen.Mobile.Envelopes;
using Garrafen.Mobile.Login;
using Garrafen.Mobile.Services;

namespace Garrafen.Core.Storage
{
    public class DatabaseConfig
    {
        /// <summary>
        /// Mobile master-data entities, envelopes, transaction and loading documents, summaries and
        /// field-acquisition data; this is the set GetTransientTypes returns.
        /// </summary>
        private static readonly List<Type> TransientTypes = new List<Type>
        {
            typeof (MobileUser),
            typeof (MobileCommodity),
            typeof (MobileCentre),
            typeof (MobileContainerType),
            typeof (MobileCooperative),
            typeof (MobileFarmer),
            typeof (MobilePurchasingClerk),
            typeof (MobileRoute),
            typeof (MobileCommodityGrade),
            typeof (MobileTransporter),
            typeof (MobileUser),
            typeof (MobileCommandEnvelope),
            typeof (MobilePurchasingClerkRoute),
            typeof (MobileAcquisitionTransactionEntry),
            typeof (MobileVehicleLoadingDocument),
            typeof (TransactionSequence),
            typeof (VehicleManifestDocumentRefs),
            typeof(MobileHub),
            typeof(AgregateDispatchSummary),
            typeof(FarmerCummulative),
            typeof (MobileFarmerCentre),
            typeof(MobileVehicleManifest),
            typeof(VehicleLoadSummary),
            typeof(UnloadingSummary),
            typeof(LoadDispatchTracker),
            typeof(FieldAcquisitionData),
            typeof(FieldAcquisitionDataLineItem)
        };

        /// <summary>
        /// Adds logging, login, GPS, sync-log and app-settings types that appear only here, plus
        /// master-data types that are also in the transient list.
        /// </summary>
        private static readonly List<Type> PermenantTypes = new List<Type>
        {
            typeof (UncaughtExceptionLogEntry),
            typeof (LoginSettings),
            typeof(LastLoggedInUser),
            typeof(GpsCoordinates),
            typeof (SyncLog),
            typeof(MobileAppSettings),
            typeof (MobileCommodity),
            typeof (MobileCentre),
            typeof (MobileContainerType),
            typeof (MobileCooperative),
            typeof (MobileFarmer),
            typeof (MobilePurchasingClerk),
            typeof (MobileRoute),
            typeof (MobileCommodityGrade),
            typeof (MobileTransporter),
            typeof (MobileUser),
            typeof (MobileCommandEnvelope),
            typeof (MobileAcquisitionTransactionEntry),
            typeof (MobileVehicleLoadingDocument)
        };


        /// <summary>
        /// Concat is lazy and keeps order, so enumeration yields every transient type first, then
        /// every permanent type, with no duplicates removed.
        /// </summary>
        public static IEnumerable<Type> GetPersistentTypes()
        {
            return TransientTypes.Concat(PermenantTypes);
        }

        /// <summary>
        /// Returns the static list itself, typed as IEnumerable&lt;Type&gt;.
        /// </summary>
        public static IEnumerable<Type> GetTransientTypes()
        {
            return TransientTypes;
        }
    }
}
