/*
 * Plain data holder for a top notification: whether to show it, its type, its title and its text.
 */
using System;
using GalroVex.Mobile.App.Helpers;

namespace GalroVex.Mobile.App.PageModels.Login
{
    public class Notification
    {
        public bool Show { get; set; }
        public TopNotificationType Type { get; set; }
        public string Title { get; set; }
        public string Text { get; set; }
    }
}
