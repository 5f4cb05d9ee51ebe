/*
 * SQLite row that stores the next value for each named sequence, keyed by SequenceName.
 */
using SQLite.Net.Attributes;

namespace Garrafen.Core.Storage
{
    public class DatabaseSequence
    {
        [PrimaryKey]
        public SequenceName SequenceName { get; set; }
        public int NextValue { get; set; }
    }
}
