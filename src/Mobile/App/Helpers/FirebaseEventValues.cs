namespace GalroVex.Mobile.App.Helpers;

/// <summary>
/// Parameter values sent with analytics events; they are the exact strings the analytics service
/// receives.
/// </summary>
public static class FirebaseEventValues
{
    public static class TriggerScreen
    {
        public const string actions_menu = "actions_menu";
        public const string transports = "transports";
    }

    public static class EventValue
    {
        public const string report_load_securing = "report_load_securing";
        public const string report_goods_damage = "report_goods_damage";
        public const string report_optional_documents = "report_optional_documents";
    }
}
