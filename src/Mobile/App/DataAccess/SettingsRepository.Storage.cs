/*
 * Writes individual settings into Akavache's UserAccount blob cache, each under its own key. Every
 * setter awaits the cache write, so a caller continues only after it completes. The trucker bonus
 * activity queue works differently: it is read, extended by one request and written back as a
 * whole.
 */
using Akavache;

using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Authentication;
using GalroVex.Shared.Models.Transports;
using GalroVex.Shared.Models.Zalnorio;

using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace GalroVex.Mobile.App.DataAccess;

/// <summary>
/// SettingsRepository.
/// </summary>
public partial class SettingsRepository : ISettingsRepository
{
  private static async Task SetTelematicsForOrdersDetails(
    bool isAllowed)
  {
    await BlobCache.UserAccount.InsertObject(
      TelematicsForOrderDetailsKey,
      isAllowed);
  }

  private static async Task SetTelematicsPlateNumber(
    string plateNumber)
  {
    await BlobCache.UserAccount.InsertObject(
      TelematicsPlateNumberKey,
      plateNumber);
  }

  private static async Task SetTranslationSet(
    Dictionary<string, string> translations)
  {
    await BlobCache.UserAccount.InsertObject(
      TranslationSetKey,
      translations);
  }

  private static async Task SetTransportsFilter(LeistungenFilter transportsFilter)
  {
    await BlobCache.UserAccount.InsertObject(
      TransportsFilterKey,
      transportsFilter);
  }

  private static async Task SetTransportsLicencePlateList(
    List<string> transportsLicencePlateList)
  {
    // The old list entry is removed first, and the new list is inserted after that call has
    // finished.
    await BlobCache.UserAccount.Invalidate(
      TransportsLicencePlateListKey);

    await BlobCache.UserAccount.InsertObject(
      TransportsLicencePlateListKey,
      transportsLicencePlateList);
  }

  private static async Task SetTransportsServiceIdList(
    List<string> transportsServiceIdList)
  {
    await BlobCache.UserAccount.Invalidate(
      TransportsServiceIdListKey);

    await BlobCache.UserAccount.InsertObject(
      TransportsServiceIdListKey,
      transportsServiceIdList);
  }

  private static async Task SetTruckerBonusActivityQueue(ZalnorioActivityRequest zalnorioActivityRequest)
  {
    // If no queue is stored yet, the factory's result, which is null, is stored and returned.
    var queue = await BlobCache.UserAccount.GetOrCreateObject(
      TruckerBonusActivityQueueKey,
      () => default(Queue<ZalnorioActivityRequest>));

    // Handle first initialization.
    queue ??= new Queue<ZalnorioActivityRequest>();

    // This changes the caller's request object before it is queued. For example, a request with
    // RetryNumber 0 is stored with RetryNumber 1.
    zalnorioActivityRequest.RetryNumber += 1;

    queue.Enqueue(zalnorioActivityRequest);

    // The whole queue, including any earlier entries, is written back under the same key.
    await BlobCache.UserAccount.InsertObject(
      TruckerBonusActivityQueueKey,
      queue);
  }

  private static async Task SetUser(User user)
  {
    await BlobCache.UserAccount.InsertObject(
        UserKey,
        user);
  }

  private static async Task SetZalnorioTruckerId(string zalnorioTruckerId)
  {
    await BlobCache.UserAccount.InsertObject(
        ZalnorioTruckerIdKey,
        zalnorioTruckerId);
  }

  private static async Task SetWarningPopupShown(
    bool shown)
  {
    await BlobCache.UserAccount.InsertObject(
      WarningPopupShownKey,
      shown);
  }
}
