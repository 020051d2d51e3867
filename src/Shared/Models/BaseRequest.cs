/*
 * Base for requests, with a default version of "31" and language "EN" that callers may overwrite.
 */
using System;

namespace GalroVex.Shared.Models
{
    public class BaseRequest
    {
        public string Version { get; set; } = "31";
        public string Language { get; set; } = "EN";
    }
}
