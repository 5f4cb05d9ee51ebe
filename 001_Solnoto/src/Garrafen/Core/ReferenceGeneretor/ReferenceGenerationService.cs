/*
 * Builds reference strings from a caller's code, the current local time and a counter per sequence
 * name kept in the TransactionSequence table. GetNextReference picks a layout by sequence name and
 * calls SequenceNextValue once, which reads the counter row, creates it on first use and saves the
 * incremented value.
 */
using Garrafen.Core.MasterData.Entities;
using Garrafen.Core.Storage;
using System;

namespace Garrafen.Core.ReferenceGeneretor
{
    public class ReferenceGenerationService
    {
        private Database _database;

        public ReferenceGenerationService(Database database)
        {
            _database = database;
        }
        public String GetNextReference(String code, SequenceName sequenceName)
        {
            // Read once so the date and time parts of one reference agree.
            var today = DateTime.Now;
            String prefix = "";

            switch (sequenceName)
            {
                case SequenceName.VehicleLoading:
                    prefix = "VL";
                    break;
                case SequenceName.VehicleManifest:
                    prefix = "";
                    break;
                case SequenceName.VehicleUnloading:
                    prefix = "VUL";
                    break;
                default:
                    prefix = "";
                    break;
            }

            // With code W1 and counter 7, FielAquisition and VehicleManifest give W1_00007_ then
            // ddMMyyyyHHmm with no prefix, and VehicleUnloading gives
            // VUL_W1_yyyyMMdd_HHmmss_00007. Names with no prefix case start with an underscore.
            switch (sequenceName)
            {
                case SequenceName.FielAquisition:
                    // PadLeft only widens: a counter of 123456 stays six digits.
                    return String.Format("{0}_{1}_{2}{3}", code, SequenceNextValue(sequenceName).ToString().PadLeft(5, '0'), today.ToString("ddMMyyyy"), today.ToString("HHmm"));
                case SequenceName.VehicleManifest:
                    return String.Format("{0}_{1}_{2}{3}", code, SequenceNextValue(sequenceName).ToString().PadLeft(5, '0'), today.ToString("ddMMyyyy"), today.ToString("HHmm"));
                default:
                    return String.Format("{0}_{1}_{2}_{3}_{4}", prefix, code, today.ToString("yyyyMMdd"), today.ToString("HHmmss"), SequenceNextValue(sequenceName).ToString().PadLeft(5, '0'));
            }
        }

        private Int64 SequenceNextValue(SequenceName sequenceName)
        {
            TransactionSequence TransactionSequence = _database.Find<TransactionSequence>(sequenceName);

            int Value = 1;
            // On first use the row is stored already pointing at 2, so this call returns 1 and the
            // next returns 2.
            if (TransactionSequence == null)
            {
                _database.Insert(new TransactionSequence() { SequenceName = sequenceName, NextValue = 2 });
                return 1;
            }
            // Post-increment returns the stored value and saves value+1. If Update throws, the
            // error is passed on and no value is returned.
            Value = TransactionSequence.NextValue++;
            _database.Update(TransactionSequence);
            return Value;
        }

    }
}
