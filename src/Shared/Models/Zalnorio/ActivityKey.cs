/*
 * Six activity keys; DOC_UPLOAD is the zero default value.
 */
namespace GalroVex.Shared.Models.Zalnorio;

public enum ActivityKey
{
    DOC_UPLOAD,
    LOAD_SECURITY,
    GPS_ACTIVATION,
    TRAILER_CHECK,
    PROFILE_COMPLETION,
    WELCOME
}
