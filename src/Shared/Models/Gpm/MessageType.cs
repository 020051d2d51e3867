/*
 * Four message kinds; INFO is the zero default value.
 */
namespace GalroVex.Shared.Models.Gpm
{
    public enum MessageType
    {
        INFO,
        WARN,
        ERROR,
        OK
    }
}
