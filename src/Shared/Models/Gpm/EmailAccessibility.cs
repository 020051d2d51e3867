/*
 * Versioned email entry with id, address, type, an optional WurmAccount flag and last change info.
 */
using System;

using GalroVex.Shared.Models.Gpm;

namespace GalroVex.Shared.Models.Gpm
{
    public class EmailAccessibility
    {
        public string Id { get; set; }
        public long Version { get; set; }
        public string Email { get; set; }
        public string EmailType { get; set; }
        public bool? WurmAccount { get; set; }
        public ChangeInfo UserChangeInfo { get; set; }
    }
}
