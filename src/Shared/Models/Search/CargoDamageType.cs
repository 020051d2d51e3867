/*
 * The EnumMember values equal the member names, so serialized text is WASCH or LASI.
 */
using System.Runtime.Serialization;

namespace GalroVex.Shared.Models.Search
{
    public enum CargoDamageType
    {
        [EnumMember(Value = "WASCH")]
        WASCH,
        [EnumMember(Value = "LASI")]
        LASI,
    }

}
