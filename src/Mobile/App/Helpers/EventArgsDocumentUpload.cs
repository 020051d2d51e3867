/*
 * Event arguments that hand one DocumentUpload to the upload success and failure callbacks.
 */
using System;

namespace GalroVex.Mobile.App.Helpers;

public class EventArgsDocumentUpload : EventArgs
{
    public DocumentUpload DocumentUpload { get; set; }
    
    public EventArgsDocumentUpload(DocumentUpload documentUpload)
    {
        this.DocumentUpload = documentUpload;
    }
}
