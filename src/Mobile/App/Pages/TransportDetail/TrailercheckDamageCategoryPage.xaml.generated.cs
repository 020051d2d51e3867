#pragma warning disable 1591
namespace GalroVex.Mobile.App.Pages.TransportDetail {
    // Pages\Transports\TransportDetail\TrailercheckDamageCategoryPage.xaml
    public partial class TrailercheckDamageCategoryPage : TemplatedBasePage {
        /// <summary>
        /// Reads CloseGuestSessionCommand off the model. The flag in the pair reports only whether
        /// a model was present: a model whose command is still null gives (null, true), while a
        /// null model gives (null, false).
        /// </summary>
        private static (global::System.Windows.Input.ICommand, bool) GetCloseGuestSessionCommand(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            // target and model refer to the same instance; the null test is made on model and the
            // read goes through target, so either name could be used without changing the result.
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.CloseGuestSessionCommand, true);
            }
            else {
                // default for this tuple type is (null, false), so the second item is the only
                // reliable sign that no model was available.
                return default;
            }
        }

        /// <summary>
        /// Assigns the command on the model when one is given. With a null model the value is
        /// dropped without an exception, so a caller cannot tell from this call whether the write
        /// happened.
        /// </summary>
        private static void SetCloseGuestSessionCommand(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, global::System.Windows.Input.ICommand value)
        {
            // Same aliasing as in the getter: writing through target changes the model the caller
            // passed in.
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.CloseGuestSessionCommand = value;
            }
        }
        /// <summary>
        /// Hands back the model unchanged as an object, so the object whose property is read is the
        /// page model itself and not something nested inside it; a null model comes back as null.
        /// </summary>
        private static object GetCloseGuestSessionCommandBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads StatusColorBackground. Because the Color type used here is a class, a null model
        /// yields (null, false), and a model with no color set yields (null, true).
        /// </summary>
        private static (global::Microsoft.Maui.Graphics.Color, bool) GetStatusColorBackground(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.StatusColorBackground, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes StatusColorBackground through the property setter, so any logic in that setter
        /// runs on each assignment; nothing happens when model is null.
        /// </summary>
        private static void SetStatusColorBackground(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, global::Microsoft.Maui.Graphics.Color value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.StatusColorBackground = value;
            }
        }
        /// <summary>
        /// Returns the model so that StatusColorBackground is looked up directly on it.
        /// </summary>
        private static object GetStatusColorBackgroundBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads StatusColorPrimary. The same property is also read by GetStatusColorPrimary2, so
        /// both readers always see one shared value.
        /// </summary>
        private static (global::Microsoft.Maui.Graphics.Color, bool) GetStatusColorPrimary(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.StatusColorPrimary, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes StatusColorPrimary; the setter behind GetStatusColorPrimary2 assigns the same
        /// property, so a write from either one is seen by both getters.
        /// </summary>
        private static void SetStatusColorPrimary(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, global::Microsoft.Maui.Graphics.Color value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.StatusColorPrimary = value;
            }
        }
        private static object GetStatusColorPrimaryBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads StatusTitle. Example: a model whose StatusTitle is null gives (null, true), while
        /// a null model gives (null, false), even though the string part is the same in both.
        /// </summary>
        private static (string, bool) GetStatusTitle(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.StatusTitle, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Assigns StatusTitle when a model is present and ignores the call otherwise.
        /// </summary>
        private static void SetStatusTitle(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.StatusTitle = value;
            }
        }
        private static object GetStatusTitleBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Despite the 2 suffix this reads StatusColorPrimary, the same property
        /// GetStatusColorPrimary reads, not a separate second color.
        /// </summary>
        private static (global::Microsoft.Maui.Graphics.Color, bool) GetStatusColorPrimary2(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.StatusColorPrimary, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Also writes StatusColorPrimary, so this and SetStatusColorPrimary are interchangeable;
        /// the last write wins.
        /// </summary>
        private static void SetStatusColorPrimary2(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, global::Microsoft.Maui.Graphics.Color value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.StatusColorPrimary = value;
            }
        }
        /// <summary>
        /// Returns the model as the source for this second use of StatusColorPrimary.
        /// </summary>
        private static object GetStatusColorPrimary2BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads StatusText1 from the model, with the usual (null, false) result when the model is
        /// null.
        /// </summary>
        private static (string, bool) GetStatusText1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.StatusText1, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes StatusText1 only when a model is given.
        /// </summary>
        private static void SetStatusText1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.StatusText1 = value;
            }
        }
        private static object GetStatusText1BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Image is held on the model as a string, not as an image object, so what this pair
        /// returns is whatever text the model stores for it, possibly null.
        /// </summary>
        private static (string, bool) GetImage(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.Image, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Replaces that string on the model; a null model leaves nothing changed.
        /// </summary>
        private static void SetImage(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.Image = value;
            }
        }
        private static object GetImageBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads PrimaryVisible. Example: a null model gives (false, false), while a model whose
        /// PrimaryVisible is false gives (false, true). No matching setter is defined for this
        /// property, so it is only read here.
        /// </summary>
        private static (bool, bool) GetPrimaryVisible(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.PrimaryVisible, true);
            }
            else {
                return default;
            }
        }
        /// <summary>
        /// Returns the model as the source for PrimaryVisible.
        /// </summary>
        private static object GetPrimaryVisibleBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads AddPhotoCommand for the main photo section. There is no setter for it, so from
        /// here the command can only be read, never replaced.
        /// </summary>
        private static (global::System.Windows.Input.ICommand, bool) GetAddPhotoCommand(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.AddPhotoCommand, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Reads MaxDocuments, which the model keeps as a string rather than a number. The Tyre1
        /// and Tyre2 getters read this same property.
        /// </summary>
        private static (string, bool) GetMaxDocuments(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.MaxDocuments, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes MaxDocuments; because the tyre setters target the same property, a write here
        /// also changes what both tyre sections read.
        /// </summary>
        private static void SetMaxDocuments(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.MaxDocuments = value;
            }
        }
        private static object GetMaxDocumentsBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads AllowedFormats as one string. GetAllowedFormatsTyre1 and GetAllowedFormatsTyre2
        /// return this same value.
        /// </summary>
        private static (string, bool) GetAllowedFormats(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.AllowedFormats, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes AllowedFormats, which the tyre sections share with the main section.
        /// </summary>
        private static void SetAllowedFormats(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.AllowedFormats = value;
            }
        }
        private static object GetAllowedFormatsBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads MaxPerDocument as a string; both tyre getters read this same property too.
        /// </summary>
        private static (string, bool) GetMaxPerDocument(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.MaxPerDocument, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes MaxPerDocument; a value set here is also what GetMaxPerDocumentTyre1 and
        /// GetMaxPerDocumentTyre2 return.
        /// </summary>
        private static void SetMaxPerDocument(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.MaxPerDocument = value;
            }
        }
        private static object GetMaxPerDocumentBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads ShowEmpty for the main list. Unlike the shared text and limit values, the first
        /// tyre section has its own flag, ShowEmptyTyre1, so the two can differ.
        /// </summary>
        private static (bool, bool) GetShowEmpty(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.ShowEmpty, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes ShowEmpty only; ShowEmptyTyre1 is left unchanged.
        /// </summary>
        private static void SetShowEmpty(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, bool value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.ShowEmpty = value;
            }
        }
        private static object GetShowEmptyBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads EmptyText. GetEmptyTextTyre1 returns the same string, so the main list and the
        /// first tyre list show one shared message.
        /// </summary>
        private static (string, bool) GetEmptyText(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.EmptyText, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes EmptyText, and that also changes the text reached through the Tyre1 getter.
        /// </summary>
        private static void SetEmptyText(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.EmptyText = value;
            }
        }
        private static object GetEmptyTextBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads the Items collection of PhotoViewModel entries. There is no setter, so the
        /// collection instance is only read here and any change to the list comes from the model or
        /// from the collection itself. A null model gives (null, false).
        /// </summary>
        private static (global::GalroVex.Mobile.App.ViewModels.ObservableRangeCollection<global::GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail.PhotoViewModel>, bool) GetItems(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.Items, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Reads TyresVisible. Unlike PrimaryVisible, this flag also has a setter below, so it can
        /// be written back to the model.
        /// </summary>
        private static (bool, bool) GetTyresVisible(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.TyresVisible, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes TyresVisible to the model; a null model makes the call a no-op.
        /// </summary>
        private static void SetTyresVisible(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, bool value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.TyresVisible = value;
            }
        }
        private static object GetTyresVisibleBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads Tyre1Title, a property used only by the first tyre section.
        /// </summary>
        private static (string, bool) GetTyre1Title(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.Tyre1Title, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes Tyre1Title when a model is present.
        /// </summary>
        private static void SetTyre1Title(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.Tyre1Title = value;
            }
        }
        private static object GetTyre1TitleBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads AddPhotoTyre1Command, which is separate from the main AddPhotoCommand. There is no
        /// setter for it.
        /// </summary>
        private static (global::System.Windows.Input.ICommand, bool) GetAddPhotoTyre1Command(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.AddPhotoTyre1Command, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Reads the shared MaxDocuments, not a tyre-specific property: if the model holds a given
        /// MaxDocuments string, this returns that same string with a true flag, exactly as
        /// GetMaxDocuments does.
        /// </summary>
        private static (string, bool) GetMaxDocumentsTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.MaxDocuments, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes the shared MaxDocuments, so setting it here also changes the main section and the
        /// second tyre section.
        /// </summary>
        private static void SetMaxDocumentsTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.MaxDocuments = value;
            }
        }
        /// <summary>
        /// Returns the model as the source for this shared MaxDocuments value.
        /// </summary>
        private static object GetMaxDocumentsTyre1BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads the shared AllowedFormats string rather than a separate value for the first tyre
        /// section.
        /// </summary>
        private static (string, bool) GetAllowedFormatsTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.AllowedFormats, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes the shared AllowedFormats; both other sections read the new value afterwards.
        /// </summary>
        private static void SetAllowedFormatsTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.AllowedFormats = value;
            }
        }
        private static object GetAllowedFormatsTyre1BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads the shared MaxPerDocument.
        /// </summary>
        private static (string, bool) GetMaxPerDocumentTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.MaxPerDocument, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes the shared MaxPerDocument, which the main and second tyre sections also read.
        /// </summary>
        private static void SetMaxPerDocumentTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.MaxPerDocument = value;
            }
        }
        private static object GetMaxPerDocumentTyre1BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads ShowEmptyTyre1, a flag of its own, unlike the text next to it, which is shared
        /// with the main list.
        /// </summary>
        private static (bool, bool) GetShowEmptyTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.ShowEmptyTyre1, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes ShowEmptyTyre1 only; the main ShowEmpty is not touched.
        /// </summary>
        private static void SetShowEmptyTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, bool value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.ShowEmptyTyre1 = value;
            }
        }
        private static object GetShowEmptyTyre1BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads the shared EmptyText, so the first tyre list's message always matches the main
        /// list's message.
        /// </summary>
        private static (string, bool) GetEmptyTextTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.EmptyText, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes the shared EmptyText; the main section picks up the same change.
        /// </summary>
        private static void SetEmptyTextTyre1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.EmptyText = value;
            }
        }
        private static object GetEmptyTextTyre1BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads the Tyres1 collection of PhotoViewModel entries, which is kept separate from
        /// Items. There is no setter, so the collection is only read here.
        /// </summary>
        private static (global::GalroVex.Mobile.App.ViewModels.ObservableRangeCollection<global::GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail.PhotoViewModel>, bool) GetTyres1(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.Tyres1, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Reads Tyre2Title. The second tyre section has no empty flag or empty text of its own
        /// among these accessors.
        /// </summary>
        private static (string, bool) GetTyre2Title(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.Tyre2Title, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes Tyre2Title when a model is present.
        /// </summary>
        private static void SetTyre2Title(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.Tyre2Title = value;
            }
        }
        private static object GetTyre2TitleBindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads AddPhotoTyre2Command, distinct from the main and first tyre commands; it is
        /// read-only here.
        /// </summary>
        private static (global::System.Windows.Input.ICommand, bool) GetAddPhotoTyre2Command(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.AddPhotoTyre2Command, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Reads the shared MaxDocuments again, so all three sections report the same limit text.
        /// </summary>
        private static (string, bool) GetMaxDocumentsTyre2(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.MaxDocuments, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes the shared MaxDocuments; this is the third setter that assigns this one property.
        /// </summary>
        private static void SetMaxDocumentsTyre2(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.MaxDocuments = value;
            }
        }
        private static object GetMaxDocumentsTyre2BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads the shared AllowedFormats for the second tyre section.
        /// </summary>
        private static (string, bool) GetAllowedFormatsTyre2(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.AllowedFormats, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes the shared AllowedFormats, which changes what all three sections read.
        /// </summary>
        private static void SetAllowedFormatsTyre2(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.AllowedFormats = value;
            }
        }
        private static object GetAllowedFormatsTyre2BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
        /// <summary>
        /// Reads the shared MaxPerDocument, returning (null, false) only when the model itself is
        /// null.
        /// </summary>
        private static (string, bool) GetMaxPerDocumentTyre2(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                return (target.MaxPerDocument, true);
            }
            else {
                return default;
            }
        }

        /// <summary>
        /// Writes the shared MaxPerDocument; with three setters on one property, whichever runs
        /// last decides the value.
        /// </summary>
        private static void SetMaxPerDocumentTyre2(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model, string value)
        {
            global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel target = model;
            if (model != null) {
                target.MaxPerDocument = value;
            }
        }
        /// <summary>
        /// Returns the model as the source for the second tyre section's MaxPerDocument, the last
        /// accessor defined in this class.
        /// </summary>
        private static object GetMaxPerDocumentTyre2BindingSource(global::GalroVex.Mobile.App.PageModels.TransportDetail.TrailercheckDamageCategoryPageModel model)
        {
            return model;
        }
    }
}
#pragma warning restore 1591
