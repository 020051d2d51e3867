/*
 * One queued upload: its kind, the request JSON, an optional document id, when it was queued and
 * optional transport info.
 */
using System;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.Helpers;

public class DocumentUpload
{
    public DocumentUploadType DocumentUploadType { get; set; }

    public string Request { get; set; }

    public string? DocumentId { get; set; }

    public DateTime Date { get; set; }

    public LeistungStorylineResponse? TransportFullInfo { get; set; }
}
