/*
 * Forwards analytics calls to the Plugin.Firebase analytics singleton: it reads the app instance
 * id, logs events and sets user properties. Parameters are turned into the name-to-value
 * dictionary that the plugin takes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using Plugin.Firebase.Analytics;

namespace GalroVex.Mobile.App.DataAccess;

public class FirebaseAnalytics : Interfaces.DataAccess.IFirebaseAnalytics
{
    public async Task<string> GetAppInstanceIdAsync()
    {
        return await CrossFirebaseAnalytics.Current.GetAppInstanceIdAsync();
    }

    public void LogEvent(string name, params Parameter[] parameters)
    {
        // A null or empty array uses the plugin overload that takes no parameters.
        if (parameters is null || parameters.Length == 0)
        {
            CrossFirebaseAnalytics.Current.LogEvent(name);
            return;
        }

        var formattedParameters = new Dictionary<string,object>();
            
        foreach (var parameter in parameters)
        {
            // Add throws ArgumentException if two parameters share a Name.
            formattedParameters.Add(parameter.Name, parameter.Value);
        }

        CrossFirebaseAnalytics.Current.LogEvent(name, formattedParameters);
    }

    public void SetUserProperty(string name, string value)
    {
        CrossFirebaseAnalytics.Current.SetUserProperty(name, value);
    }
}
