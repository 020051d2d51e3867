/*
 * Receiver, not exported, that starts LocationService through the application context when the
 * device reports boot completed. Any other action is ignored.
 */
using System;

using Android.App;
using Android.Content;

namespace GalroVex.Mobile.Droid
{
    [BroadcastReceiver(Exported = false)]
    [IntentFilter(new[] { Intent.ActionBootCompleted }, Categories = new[] { Intent.CategoryDefault })]
    public class ServiceHelper : BroadcastReceiver
    {
        public override void OnReceive(Context context, Intent intent)
        {
            // A null action is checked first, so Equals is never called on null.
            if ((intent.Action != null) && intent.Action.Equals("android.intent.action.BOOT_COMPLETED"))
            {
                context.ApplicationContext.StartService(new Intent(context, typeof(LocationService)));
            }
        }
    }
}
