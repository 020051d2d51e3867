/*
 * Error payload combining an error type, message, exception text, extra data and structured
 * ErrorContent details.
 */
using System;

namespace GalroVex.Shared.Models
{
    public class ErrorResponse
    {
        public ErrorType ErrorType { get; set; }
        public string ErrorMessage { get; set; }
        public string Exception { get; set; }
        public string ExtraData { get; set; }
        public ErrorContent LkwException { get; set; }
    }
}
