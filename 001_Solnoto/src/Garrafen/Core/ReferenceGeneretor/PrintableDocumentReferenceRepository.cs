/*
 * Defines a SQLite row that holds the next integer value for each SequenceName, and a repository
 * type that implements IPrintableDocumentReferenceRepository for printable document references.
 */
using System;
using Garrafen.Core.Storage;
using Solnoto.Core.Domain.Transactional;
using Solnoto.Core.Domain.Transactional.SourcingDocumentEnitities.Value;
using Solnoto.Core.Repository.Transactional.SourcingDocumentRepositories;
using SQLite.Net.Attributes;

namespace Garrafen.Core.ReferenceGeneretor
{
    public class TransactionSequence
    {
        /// <summary>
        /// SQLite.Net assigns this key on insert, so new rows can leave it at zero.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int PrimaryKey { get; set; }
        public SequenceName SequenceName { get; set; }
        /// <summary>
        /// Value held as the next one for the row's sequence.
        /// </summary>
        public int NextValue { get; set; }
    }
    public class PrintableDocumentReferenceRepository : IPrintableDocumentReferenceRepository
    {
        public string GetNextPrintableDocumentReference(DocumentRef documentRef, PrintableDocumentType printableDocumentType)
        {
            throw new NotImplementedException();
        }

        public string GetCurrentPrintableDocumentReference(DocumentRef documentRef, PrintableDocumentType printableDocumentType)
        {
            throw new NotImplementedException();
        }
    }
}
