/*
 * Keeps the page's empty-state flags in step with its photo collections, and rewrites photo paths
 * when an edited image comes back. Each collection handler recomputes one flag from the list's
 * current count, so the flag is true exactly when that list is empty. The lifecycle setup attaches
 * the handlers once the category's collections are in place. RefreshImage walks the general list
 * and all six tyre lists, so a returned path is updated wherever it appears.
 */
using System.Collections.Specialized;
using System.IO;
using Microsoft.Maui.Devices;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

public partial class TrailercheckDamageCategoryPageModel
{
    #region Event Handlers

    private void OnItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        // The flag is recomputed from Count rather than toggled per event, so adds, removes,
        // resets and replacements all give the right value: going from 0 to 1 photo sets ShowEmpty
        // false, and removing the last one sets it true.
        ShowEmpty = Items.Count == 0;
    }

    private void OnTyres1CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        ShowEmptyTyre1 = Tyres1.Count == 0;
    }

    private void OnTyres2CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        ShowEmptyTyre2 = Tyres2.Count == 0;
    }

    private void OnTyres3CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        ShowEmptyTyre3 = Tyres3.Count == 0;
    }

    private void OnTyres4CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        ShowEmptyTyre4 = Tyres4.Count == 0;
    }

    private void OnTyres5CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        ShowEmptyTyre5 = Tyres5.Count == 0;
    }

    private void OnTyres6CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        ShowEmptyTyre6 = Tyres6.Count == 0;
    }
    
    #endregion

    #region Helper Methods
    
    /// <summary>
    /// Expects at least two entries, the old path first and the new path second; an array with
    /// fewer entries throws IndexOutOfRangeException. On iOS it returns before touching any list.
    /// </summary>
    private void RefreshImage(string[] images)
    {
        if (DeviceInfo.Platform == DevicePlatform.iOS) {return;}
        
        string oldPath = images[0];
        string newPath = images[1];

        // Every matching photo is updated, not only the first, so duplicates of one path in a list
        // all move to the new path.
        foreach (var photo in Items) {
            if (photo.Path != oldPath) {continue;}
            photo.Path = newPath;
            // Name takes the file name of the old path, not the new one: old /x/a.jpg with new
            // /y/b.jpg gives Path /y/b.jpg and Name a.jpg.
            photo.Name = Path.GetFileName(oldPath);
        }
        
        foreach (var photo in Tyres1) {
            if (photo.Path != oldPath) {continue;}
            photo.Path = newPath;
            photo.Name = Path.GetFileName(oldPath);
        }
        
        foreach (var photo in Tyres2) {
            if (photo.Path != oldPath) {continue;}
            photo.Path = newPath;
            photo.Name = Path.GetFileName(oldPath);
        }
        
        foreach (var photo in Tyres3) {
            if (photo.Path != oldPath) {continue;}
            photo.Path = newPath;
            photo.Name = Path.GetFileName(oldPath);
        }
        
        foreach (var photo in Tyres4) {
            if (photo.Path != oldPath) {continue;}
            photo.Path = newPath;
            photo.Name = Path.GetFileName(oldPath);
        }
        
        foreach (var photo in Tyres5) {
            if (photo.Path != oldPath) {continue;}
            photo.Path = newPath;
            photo.Name = Path.GetFileName(oldPath);
        }
        
        foreach (var photo in Tyres6) {
            if (photo.Path != oldPath) {continue;}
            photo.Path = newPath;
            photo.Name = Path.GetFileName(oldPath);
        }
    }
    
    #endregion
}
