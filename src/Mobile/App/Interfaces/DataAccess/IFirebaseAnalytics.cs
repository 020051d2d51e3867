/*
 * Analytics contract: fetch the app instance id asynchronously, log named events with any number
 * of Parameter values, and set named user properties.
 */
using System.Threading.Tasks;

namespace GalroVex.Mobile.App.Interfaces.DataAccess
{
    public interface IFirebaseAnalytics
    {
        Task<string> GetAppInstanceIdAsync();
        void LogEvent(string name, params Parameter[] parameters);
        void SetUserProperty(string name, string value);
    }
}
