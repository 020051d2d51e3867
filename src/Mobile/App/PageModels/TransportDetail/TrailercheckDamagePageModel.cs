/*
 * Collects trailer damage photos per trailer part, turns them into a damage report and sends it,
 * then decides where navigation goes next. Init reads the transport id, milestone detail and
 * storyline response from an object array, loads translated labels and fills Categories with ten
 * fixed parts. The user adds photos on a category page opened by SelectCategoryCommand. Each time
 * this page appears, OnViewAppeared recomputes whether sending is allowed and sets up GPS. Send
 * compresses the photos of each part into one report entry per part, starts the upload, and then
 * either opens the trailer pickup confirmation popup or pops back by one of three routes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.PlatformsServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Mobile.App.PageModels.Transports.Trailercheck;
using GalroVex.Mobile.App.ViewModels;
using GalroVex.Mobile.App.ViewModels.LoadDetails.TransportDetail;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Search;
using GalroVex.Shared.Models.Seltarel;
using GalroVex.Shared.Models.Transports;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;

namespace GalroVex.Mobile.App.PageModels.TransportDetail;

/// <summary>
/// Page model behind the trailer damage screen. The state it relies on comes from Init and from the
/// photos stored on the category objects, which OnViewAppeared and Send both read.
/// </summary>
public class TrailercheckDamagePageModel : BasePageModel
{
    /// <summary>
    /// Services come in through the constructor. The image compressor and the GPS helper are not
    /// injected here: Send resolves the compressor from App.ServiceProvider, and OnViewAppeared
    /// uses Fleet.
    /// </summary>
    private readonly ISeltarelService _seltarelService;
    private readonly ITransportsOverviewService _transportsOverviewService;
    private readonly ISettingsRepository _settingsRepository;

    /// <summary>
    /// Filled by Init with ten categories in a fixed order. Send walks the categories in this
    /// order, so the damage reports come out in the same order.
    /// </summary>
    private ObservableRangeCollection<TrailerCheckCategory> _categories = new();

    public ObservableRangeCollection<TrailerCheckCategory> Categories
    {
        get => _categories;
        set
        {
            // For a collection this is reference equality, so the notification fires only when a
            // different collection instance is assigned. Init clears and refills the existing
            // instance, so for those changes the bound view relies on the collection's own change
            // events.
            if (Equals(_categories, value))
            {
                return;
            }

            _categories = value;
            RaisePropertyChanged(nameof(Categories));
        }
    }

    /// <summary>
    /// The first three fields are set in Init from initData elements 0, 1 and 2. Send reads them
    /// for the upload and for the navigation decision.
    /// </summary>
    private string _leistungId;
    private MilestoneDetail _milestoneDetail;
    private LeistungStorylineResponse _transportFullInfo;
    /// <summary>
    /// Marks that the first GPS setup has been attempted. OnViewAppeared clears it again on Android
    /// when location compliance is not allowed, so the next appearance repeats the first-time path.
    /// </summary>
    private bool _isGpsEnabled;
    /// <summary>
    /// Filled only in Send, from the first matching pickup milestone action, and passed to the
    /// confirmation popup.
    /// </summary>
    private string _confirmTrailerPickupMilestoneActionArt;
    private string _confirmTrailerPickupMilestoneActionOpenKey;

    /// <summary>
    /// Recomputed in OnViewAppeared and checked at the start of Send. While it is false, tapping
    /// send does nothing.
    /// </summary>
    private bool _sendingEnabled;

    public bool SendingEnabled
    {
        get => _sendingEnabled;
        set
        {
            if (_sendingEnabled == value)
            {
                return;
            }

            _sendingEnabled = value;
            // The button color, text color and icon are computed from SendingEnabled, so each must
            // be raised here. Any new property that derives from SendingEnabled must also be
            // raised in this setter, or the view keeps its old value.
            RaisePropertyChanged(nameof(SendingButtonBackgroundColor));
            RaisePropertyChanged(nameof(SendingButtonTextColor));
            RaisePropertyChanged(nameof(SendingButtonIcon));
            RaisePropertyChanged(nameof(SendingEnabled));
        }
    }

    /// <summary>
    /// Init only ever sets this to true, for a support user who lacks the write right. While it is
    /// true, OnViewAppeared keeps SendingEnabled false even when photos exist.
    /// </summary>
    private bool _supportUserWithoutWritePermissions;

    public bool SupportUserWithoutWritePermissions
    {
        get => _supportUserWithoutWritePermissions;
        set
        {
            if (_supportUserWithoutWritePermissions == value)
            {
                return;
            }
            _supportUserWithoutWritePermissions = value;
            RaisePropertyChanged(nameof(SupportUserWithoutWritePermissions));
        }
    }

    /// <summary>
    /// Read-only property with no backing field. Its value changes only through the notification
    /// raised in the SendingEnabled setter.
    /// </summary>
    public Color SendingButtonBackgroundColor => SendingEnabled ? Color.FromArgb("#00529e") : Color.FromArgb("#D5D5D5");

    public Color SendingButtonTextColor => SendingEnabled ? Color.FromArgb("#ffffff") : Color.FromArgb("#999999");

    /// <summary>
    /// Image resource names, one for enabled and one for disabled. They must exist as app resources
    /// under exactly these names.
    /// </summary>
    public string SendingButtonIcon => SendingEnabled ? "frachtdokumentupload_send_white" : "frachtdokumentupload_send_gray";

    private string _cancelText;

    /// <summary>
    /// This and the text properties below hold translated strings that Init assigns once. Each
    /// setter skips the notification when the new string is ordinally equal to the old one.
    /// </summary>
    public string CancelText
    {
        get => _cancelText;
        set
        {
            // An ordinal comparison is case sensitive, so a change in case alone still counts as a
            // change and raises the notification.
            if (string.Equals(_cancelText, value, StringComparison.Ordinal))
            {
                return;
            }

            _cancelText = value;
            RaisePropertyChanged(nameof(CancelText));
        }
    }

    private string _sendText;

    public string SendText
    {
        get => _sendText;
        set
        {
            if (string.Equals(_sendText, value, StringComparison.Ordinal))
            {
                return;
            }

            _sendText = value;
            RaisePropertyChanged(nameof(SendText));
        }
    }

    private string _comment;

    public string Comment
    {
        get => _comment;
        set
        {
            if (string.Equals(_comment, value, StringComparison.Ordinal))
            {
                return;
            }

            _comment = value;
            RaisePropertyChanged(nameof(Comment));
        }
    }

    private string _editorLabel;

    public string EditorLabel
    {
        get => _editorLabel;
        set
        {
            if (string.Equals(_editorLabel, value, StringComparison.Ordinal))
            {
                return;
            }

            _editorLabel = value;
            RaisePropertyChanged(nameof(EditorLabel));
        }
    }

    private string _editorPlaceholder;

    public string EditorPlaceholder
    {
        get => _editorPlaceholder;
        set
        {
            if (string.Equals(_editorPlaceholder, value, StringComparison.Ordinal))
            {
                return;
            }

            _editorPlaceholder = value;
            RaisePropertyChanged(nameof(EditorPlaceholder));
        }
    }

    private string _transporNotPossibleTitle;

    public string TransporNotPossibleTitle
    {
        get => _transporNotPossibleTitle;
        set
        {
            if (string.Equals(_transporNotPossibleTitle, value, StringComparison.Ordinal))
            {
                return;
            }

            _transporNotPossibleTitle = value;
            RaisePropertyChanged(nameof(TransporNotPossibleTitle));
        }
    }

    private string _transporNotPossibleText;

    public string TransporNotPossibleText
    {
        get => _transporNotPossibleText;
        set
        {
            if (string.Equals(_transporNotPossibleText, value, StringComparison.Ordinal))
            {
                return;
            }

            _transporNotPossibleText = value;
            RaisePropertyChanged(nameof(TransporNotPossibleText));
        }
    }

    private bool _continueTransportImpossible;

    /// <summary>
    /// Bound to the user's choice. Send writes the inverse into the report: true here becomes
    /// ContinueTransport = false.
    /// </summary>
    public bool ContinueTransportImpossible
    {
        get => _continueTransportImpossible;
        set
        {
            if (_continueTransportImpossible == value)
            {
                return;
            }

            _continueTransportImpossible = value;
            RaisePropertyChanged(nameof(ContinueTransportImpossible));
        }
    }

    private ICommand _sendCommand;

    /// <summary>
    /// The four command properties are assigned once in the constructor. Their setters only matter
    /// if code replaces a command later.
    /// </summary>
    public ICommand SendCommand
    {
        get => _sendCommand;
        set
        {
            if (Equals(_sendCommand, value))
            {
                return;
            }

            _sendCommand = value;
            RaisePropertyChanged(nameof(SendCommand));
        }
    }

    private ICommand _selectCategoryCommand;

    public ICommand SelectCategoryCommand
    {
        get => _selectCategoryCommand;
        set
        {
            if (Equals(_selectCategoryCommand, value))
            {
                return;
            }

            _selectCategoryCommand = value;
            RaisePropertyChanged(nameof(SelectCategoryCommand));
        }
    }

    private ICommand _cancelCommand;

    public ICommand CancelCommand
    {
        get => _cancelCommand;
        set
        {
            if (Equals(_cancelCommand, value))
            {
                return;
            }

            _cancelCommand = value;
            RaisePropertyChanged(nameof(CancelCommand));
        }
    }

    private ICommand _closeGuestSessionCommand;

    public ICommand CloseGuestSessionCommand
    {
        get => _closeGuestSessionCommand;
        set
        {
            if (Equals(_closeGuestSessionCommand, value))
            {
                return;
            }

            _closeGuestSessionCommand = value;
            RaisePropertyChanged(nameof(CloseGuestSessionCommand));
        }
    }

    /// <summary>
    /// Only stores the services and builds the commands. All data loading waits for Init, because
    /// the transport id and storyline response arrive through initData.
    /// </summary>
    public TrailercheckDamagePageModel(ISeltarelService seltarelService, ITransportsOverviewService transportsOverviewService, ISettingsRepository settingsRepository) : base()
    {
        _seltarelService = seltarelService;
        _transportsOverviewService = transportsOverviewService;
        _settingsRepository = settingsRepository;

        // Each command wraps an async method in an async lambda, so an exception the method does
        // not catch itself surfaces from the command's handler and not from the view. Send catches
        // its own exceptions.
        CancelCommand = new Command(async () => await Cancel());
        SendCommand = new Command(async () => await Send());
        // Generic command. The view must pass the tapped TrailerCheckCategory as the command
        // parameter.
        SelectCategoryCommand = new Command<TrailerCheckCategory>(async (tcc) => await Select(tcc));
        CloseGuestSessionCommand = new Command(async () => await CloseGuestSession());
    }

    /// <summary>
    /// Because this is async void, the caller regains control at the first await. The base
    /// initialisation, the fields and the category list are therefore set only after the settings
    /// calls complete.
    /// </summary>
    public override async void Init(object initData)
    {
        // Trailercheck is allowed if user is a support user and has all neccessary rights.
        if (await _settingsRepository.GetIsSupportUser())
        {
            // Runs only for support users. A support user who lacks SUPPORTTOOL_LT_CN_WRITE can
            // browse and add photos, but cannot send.
            var user = await _settingsRepository.GetUser();
            if (!user.Rights.HasPermissions(UserRights.SUPPORTTOOL_LT_CN_WRITE))
            {
                SupportUserWithoutWritePermissions = true;
            }
        }

        // The array must hold at least three elements in this order: the transport id as a string,
        // the MilestoneDetail, and the LeistungStorylineResponse. A null initData or a shorter
        // array throws, and a wrong element type throws an invalid cast.
        base.Init(initData);
        var data = initData as object[];
        _leistungId = (string)data[0];
        _milestoneDetail = (MilestoneDetail)data[1];
        _transportFullInfo = (LeistungStorylineResponse)data[2];
        // The second argument false is passed on every Translate call in this method.
        Title = TranslationsService.Translate("trailerschaden", false);
        SendText = TranslationsService.Translate("senden", false);
        CancelText = TranslationsService.Translate("abbrechen", false);
        // Builds the label from two translations. For example, if they return "Notes" and
        // "optional", the label reads "Notes (optional)".
        EditorLabel = TranslationsService.Translate("anmerkungen", false) + $" ({TranslationsService.Translate("optional", false)})";
        EditorPlaceholder = TranslationsService.Translate("nachricht", false);
        TransporNotPossibleTitle = TranslationsService.Translate("weiterfahrt_nicht_moeglich", false);
        TransporNotPossibleText = TranslationsService.Translate("sichere_weiterfahrt_aktuellen_trailerzustand_moegl", false);

        // Clearing first keeps a repeated Init from adding the ten categories a second time.
        Categories.Clear();
        // Each entry pairs a category type, which Send maps to a DamageType, with a display name.
        // Removing an entry here means that part can never be reported.
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.Tyres, Name = TranslationsService.Translate("reifen", false) });
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.Tarpaulin, Name = TranslationsService.Translate("plane", false) });
        // From here on the translated name is passed through UpperCaseFirstChar. The first two
        // names are used exactly as translated.
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.Construction, Name = TranslationsService.Translate("aufbau", false).UpperCaseFirstChar() });
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.Doors, Name = TranslationsService.Translate("tueren", false).UpperCaseFirstChar() });
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.SideUnderrideGuard, Name = TranslationsService.Translate("seitenanfahrschutz", false).UpperCaseFirstChar() });
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.RearUnderrideGuard, Name = TranslationsService.Translate("heckunterfahrtschutz", false).UpperCaseFirstChar() });
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.SupportLegs, Name = TranslationsService.Translate("stuetzbeine", false).UpperCaseFirstChar() });
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.ElectricsLightingSystem, Name = TranslationsService.Translate("elektrik_lichtanlage", false).UpperCaseFirstChar() });
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.Brakes, Name = TranslationsService.Translate("bremsen", false).UpperCaseFirstChar() });
        Categories.Add(new TrailerCheckCategory { Type = TrailerCheckCategoryType.VentilationSystem, Name = TranslationsService.Translate("luftanlage", false).UpperCaseFirstChar() });
    }

    /// <summary>
    /// Runs on each appearance, including the return from a category page. That return is when
    /// photos may have been added, so sending is recomputed here and not only in Init.
    /// </summary>
    protected override async Task OnViewAppeared()
    {
        await base.OnViewAppeared();

        // Reads NumberOfPhotos on each category. For example, if only Doors holds two photos and
        // the user has write rights, SendingEnabled becomes true. The same case for a support user
        // without the write right gives false.
        if (Categories.Any(x => x.NumberOfPhotos > 0))
        {
            SendingEnabled = !SupportUserWithoutWritePermissions;
        }
        else
        {
            SendingEnabled = false;
        }

        // The first-time path hands GPS setup a command that re-runs this method. That command is
        // set up only the first time.
        if (!_isGpsEnabled)
        {
            _isGpsEnabled = true;
            // The flag is set before this call so that when the command re-enters this method, it
            // takes the else branch and does not start setup again.
            await Fleet.EnableGpsLocation(new Command(async () => await OnViewAppeared()));

            // On Android without Google compliance location permission, the flag is reset and the
            // method returns. The next appearance then goes through the full first-time setup
            // again.
            if (DeviceInfo.Platform == DevicePlatform.Android && !await SettingsRepository.GetIsAllowedGoogleComplianceLocationAsync())
            {
                _isGpsEnabled = false;
                return;
            }
        }
        else
        {
            // Later appearances only make sure the location service is running, without passing a
            // callback.
            await Fleet.EnableGpsLocationService();
        }
    }

    /// <summary>
    /// Pops this page without sending anything. The collected photos stay on the category objects,
    /// which this page model owns.
    /// </summary>
    private async Task Cancel()
    {
        await CoreMethods.PopPageModel();
    }

    /// <summary>
    /// Does nothing when sending is disabled. Otherwise it runs inside a try so that compression,
    /// upload and navigation errors are all handled by HandleException. FinishServiceCallUi in the
    /// finally block restores the UI even when an exception is thrown.
    /// </summary>
    private async Task Send()
    {
        if (SendingEnabled)
        {
            try
            {
                // Paired with FinishServiceCallUi in the finally block, which always runs.
                PrepareServiceCallUi();

                var report = new SeltarelTrailerCheckDamageReport();

                // The free-text Comment is not stored in the report; it is passed as its own
                // argument to the upload call.
                report.ContinueTransport = !ContinueTransportImpossible;

                // Each part that has photos adds one entry. A part without photos adds none, so a
                // list that ends up empty is still sent.
                var reports = new List<SeltarelTrailerCheckDamageReports>();

                // For example, tyre slots 1 and 3 with photos plus Doors with two photos produce
                // three entries in order: Tire1, Tire3 and Doors.
                foreach (var category in Categories)
                {
                    switch (category.Type)
                    {
                        // Tyres is the only category with six separate photo slots. Each non-empty
                        // slot becomes its own entry with DamageType Tire1 through Tire6, so the
                        // shared Photos collection is not read for tyres.
                        case TrailerCheckCategoryType.Tyres:
                            // A slot without photos is skipped completely, so no compression call
                            // and no empty entry are made for it.
                            if (category.Tyres1.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Tire1
                                };

                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                // Only the file paths are handed to the compressor. The compressed
                                // results become the picture data.
                                var photos = category.Tyres1.Select(x => x.Path).ToArray();
                                // The compressor is resolved anew for each slot. If the service is
                                // not registered, GetService returns null, the call throws, and
                                // the catch block handles it.
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    // Every picture gets its own file name from NewImageFilename.
                                    // The names do not depend on the photo's path or position.
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                // The array is built from the compressed results, so the picture
                                // count equals the number of results the compressor returns.
                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            if (category.Tyres2.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Tire2,
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Tyres2.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            if (category.Tyres3.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Tire3
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Tyres3.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            if (category.Tyres4.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Tire4
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Tyres4.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            if (category.Tyres5.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Tire5
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Tyres5.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            if (category.Tyres6.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Tire6
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Tyres6.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        // Every remaining category builds one entry from its shared Photos
                        // collection and differs only in the DamageType it maps to. Tarpaulin, for
                        // example, maps to Blanket and Construction maps to Body.
                        case TrailerCheckCategoryType.Tarpaulin:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Blanket
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        case TrailerCheckCategoryType.Construction:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Body
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        case TrailerCheckCategoryType.Doors:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Doors
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        case TrailerCheckCategoryType.SideUnderrideGuard:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.SideGuards
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        case TrailerCheckCategoryType.RearUnderrideGuard:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.UnderrideGuard
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        case TrailerCheckCategoryType.SupportLegs:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.SupportLegs
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        case TrailerCheckCategoryType.ElectricsLightingSystem:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.ElectricsLightingSystem
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        case TrailerCheckCategoryType.Brakes:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.Brakes
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                        case TrailerCheckCategoryType.VentilationSystem:
                            if (category.Photos.Any())
                            {
                                var damageReport = new SeltarelTrailerCheckDamageReports
                                {
                                    DamageType = DamageType.VentilationSystem
                                };
                                var pictures = new List<SeltarelTrailerCheckPicture>();
                                var photos = category.Photos.Select(x => x.Path).ToArray();
                                var compressedPhotos = await App.ServiceProvider.GetService<ICompressImagesService>().Compress(photos);
                                foreach (var photo in compressedPhotos)
                                {
                                    var picture = new SeltarelTrailerCheckPicture
                                    {
                                        Data = photo,
                                        Name = BasePageModel.NewImageFilename()
                                    };
                                    pictures.Add(picture);
                                }

                                damageReport.Pictures = pictures.ToArray();
                                reports.Add(damageReport);
                            }

                            break;
                    }
                }

                // Set after all the parts have been processed, so the report holds the entries in
                // Categories order.
                report.DamageReports = reports.ToArray();

                // The first argument is true. The return value of the call is not used, so the
                // code goes straight on to the fixed delay below.
                _seltarelService.UploadTransportsTrailerCheck(true, Comment, report, _leistungId, _transportFullInfo);

                // Give the photo upload time to finish before the trailer pickup confirmation is shown.
                await Task.Delay(TimeSpan.FromSeconds(5));

                // The popup is needed only when the milestone has an unfinished trailer pickup
                // confirmation. Without milestone actions, the else branch decides the navigation.
                var showConfirmTrailerPopup = false;

                if (_milestoneDetail?.MilestoneActions != null)
                {
                    foreach (var action in _milestoneDetail.MilestoneActions)
                    {
                        // Compares against the enum member's name as a string. A matching action
                        // whose IsAvailableTimestamp is already true does not count.
                        if (action.MilestoneActionOpenKey == MilestoneActionEvent.confirm_trailer_pickup.ToString()
                            && !action.IsAvailableTimestamp)
                        {
                            showConfirmTrailerPopup = true;
                            // Only the first matching action is taken; the break ends the search.
                            _confirmTrailerPickupMilestoneActionArt = action.ActionArt;
                            _confirmTrailerPickupMilestoneActionOpenKey = action.MilestoneActionOpenKey;
                            break;
                        }
                    }
                }

                if (showConfirmTrailerPopup)
                {
                    // Polls every 100 ms until the document upload toast is gone, so the popup
                    // does not open over it. There is no time limit: while the flag stays true,
                    // this method keeps waiting here.
                    while (App.IsVisibleDocumentUploadToast)
                    {
                        await Task.Delay(100);
                    }

                    // The popup page model receives the values in this order: transport id,
                    // milestone detail, action art and open key. Changing the order breaks the
                    // popup's initialisation.
                    var data = new object[]
                    {
                        _leistungId,
                        _milestoneDetail,
                        _confirmTrailerPickupMilestoneActionArt,
                        _confirmTrailerPickupMilestoneActionOpenKey,
                    };

                    // The push is queued on the main thread and not awaited. The finally block
                    // therefore runs before the popup is shown.
                    MainThread.BeginInvokeOnMainThread(
                        async () => await CoreMethods.PushPageModel<ConfirmTrailerPickupPopUpPageModel>(data, true));
                }
                else
                {
                    //Check case where no transport is available because of foreign transporter.
                    var foreignTransporter = _transportFullInfo.LeistungsId;
                    var transportSheetPositionNumber = _transportFullInfo.PositionsNummer;
                    // True only when the trailer has a non-empty plate while both LeistungsId and
                    // PositionsNummer are empty. If Trailer is null, the plate counts as empty and
                    // the result is false.
                    var showTrailerCheckInfo = !string.IsNullOrEmpty(_transportFullInfo.Trailer?.TrailerKennzeichen) && string.IsNullOrEmpty(foreignTransporter) && string.IsNullOrEmpty(transportSheetPositionNumber);

                    //Remove Trailercheck Pages if all steps are successfully finished.
                    if (!showTrailerCheckInfo && !_transportFullInfo.ContainsFatalValidationError)
                    {
                        Helpers.Transports.RemoveTrailerCheckPageFromNavigation();
                    }

                    //Return to root if foreign transporter.
                    if (showTrailerCheckInfo)
                    {
                        // Pops to the root without animation, then makes the trailer check info
                        // page the selected root page. The trailer check pages are not removed
                        // beforehand on this route.
                        await CoreMethods.PopToRoot(false);
                        await CoreMethods.SwitchSelectedRootPageModel<TrailercheckInfoPageModel>();
                    }
                    else if (_transportFullInfo.ContainsFatalValidationError)
                    {
                        // The cached transport list is invalidated before the detail view model is
                        // built, so that it loads current data.
                        _transportsOverviewService.InvalidateTransportsMemory();
                        var viewModel = new TransportDetailViewModel(_leistungId);
                        // If InitialiseData returns false, nothing is popped and the user stays on
                        // this page after the finally block runs.
                        if (await viewModel.InitialiseData())
                        {
                            await CoreMethods.PopPageModel(viewModel, false);
                        }
                    }
                    else
                    {
                        // Passes the report type back to the page below, which can use it to tell
                        // how this page was closed.
                        await CoreMethods.PopPageModel(Constants.ReportType.TrailerCheckDamage, false);
                    }
                   
                }
            }
            catch (Exception e)
            {
                // The catch covers failures in compression, upload and navigation alike, and each
                // failure also logs the fixed analytics event.
                await HandleException(e, true);
                App.Firebase.LogEvent("WGS_error_message");
            }
            finally
            {
                // Runs on success, on failure and after the popup has been queued.
                FinishServiceCallUi();
            }
        }
    }

    /// <summary>
    /// Hands the tapped category object to the category page. Photos added there are read from
    /// Categories the next time OnViewAppeared and Send run.
    /// </summary>
    private async Task Select(TrailerCheckCategory category)
    {
        await CoreMethods.PushPageModel<TrailercheckDamageCategoryPageModel>(category, false, true);
    }

    /// <summary>
    /// Only delegates to GuestSession.Close. This page model keeps no session state of its own.
    /// </summary>
    private async Task CloseGuestSession()
    {
        await GuestSession.Close();
    }
}
