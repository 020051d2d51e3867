/*
 * Two plain data holders: one pairs a trailer check type with an optional date, and the other
 * wraps one settable flag.
 */
using System;

namespace GalroVex.Mobile.App.Helpers
{
    public class TrailCheckFakeResponse
    {
        public GalroVex.Shared.Models.Search.TrailerCheckType TrailerCheck { get; set; }
        public DateTime? TrailerCheckDate { get; set; }
    }

    public class GpsSwitchState
    {
        public GpsSwitchState(bool value)
        {
            Value = value;
        }

        public bool Value { get; set; }
    }
}
