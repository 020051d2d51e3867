/*
 * Trailer damage kinds whose EnumMember values set the serialized text, so the C# name and the
 * wire value differ; for example, Tire1 is written as "REIFEN1".
 */
using System.Runtime.Serialization;

namespace GalroVex.Shared.Models.Search;

public enum DamageType
{
    /// <summary>
    /// Unknown carries no EnumMember attribute and is the zero default.
    /// </summary>
    Unknown,
    [EnumMember(Value = "REIFEN1")]
    Tire1,
    [EnumMember(Value = "REIFEN2")]
    Tire2,
    [EnumMember(Value = "REIFEN3")]
    Tire3,
    [EnumMember(Value = "REIFEN4")]
    Tire4,
    [EnumMember(Value = "REIFEN5")]
    Tire5,
    [EnumMember(Value = "REIFEN6")]
    Tire6,
    [EnumMember(Value = "PLANE")]
    Blanket,
    [EnumMember(Value = "AUFBAU")]
    Body,
    [EnumMember(Value = "TUEREN")]
    Doors,
    [EnumMember(Value = "SEITENANFAHRSCHUTZ")]
    SideGuards,
    [EnumMember(Value = "HECKUNTERFAHRSCHUTZ")]
    UnderrideGuard,
    [EnumMember(Value = "STUETZBEINE")]
    SupportLegs,
    /// <summary>
    /// Unlike the other single-word values, this wire value holds spaces and a slash.
    /// </summary>
    [EnumMember(Value = "ELEKTRIK / LICHTANLAGE")]
    ElectricsLightingSystem,
    [EnumMember(Value = "BREMSEN")]
    Brakes,
    [EnumMember(Value = "LUFTANLAGE")]
    VentilationSystem
}
