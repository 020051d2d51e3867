/*
 * Through EnumMember, Ok and Damage serialize as "OK" and "SCHADEN".
 */
using System.Runtime.Serialization;

namespace GalroVex.Shared.Models.Seltarel
{
    public enum SeltarelCheckType
    {
        [EnumMember(Value = "OK")]
        Ok,
        [EnumMember(Value = "SCHADEN")]
        Damage,
    }
}
