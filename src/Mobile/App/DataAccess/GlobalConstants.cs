namespace GalroVex.Mobile.App.DataAccess;

public static class GlobalConstants
{
    /// <summary>
    /// Non-numeric text stored in place of a missing value (e.g. a null partner number), so it
    /// reads back as null rather than as "never stored".
    /// </summary>
    public const string DefaultErrorValue = "DefaultErrorValue";
}
