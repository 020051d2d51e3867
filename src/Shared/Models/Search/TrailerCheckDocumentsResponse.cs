/*
 * Lists trailer-check document metadata without any file content: id, plate, name, file and
 * document type with its title, size and upload date. UploadDate is a non-nullable DateTime, so an
 * absent value stays default(DateTime).
 */
using System;
using System.Web;
using GalroVex.Shared.Models.Loads;

namespace GalroVex.Shared.Models.Search
{
    public class TrailerCheckDocumentsResponse
    {
        public TrailerCheckDocument[] TrailerCheckDocuments { get; set; }
    }

    public class TrailerCheckDocument
    {
        public long Id { get; set; }
        public string TrailerLicensePlate { get; set; }
        public string DocumentName { get; set; }
        public string FileType { get; set; }
        public string DocumentType { get; set; }
        public string DocumentTypeTitle { get; set; }
        public long FileSize { get; set; }
        public DateTime UploadDate { get; set; }
    }
}
