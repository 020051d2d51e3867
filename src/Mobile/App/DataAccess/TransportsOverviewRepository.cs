/*
 * Keeps in-memory arrays of transports, mandatory actions and NAM service responses. Each setter
 * turns null into an empty array, so the getters never return null. Only a non-null transports
 * assignment records PopulatedAt. IsPopulated treats that time as a 90-second freshness window.
 */
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Shared.Models.Transports;

namespace GalroVex.Mobile.App.DataAccess;

/// <summary>
/// TransportsOverviewRepository.
/// </summary>
public class TransportsOverviewRepository : ITransportsOverviewRepository
{
  private Leistungen[] _transportsOverview = new Leistungen[] { };
  private MandatoryActionsResponse[] _mandatoryActionsOverview = new MandatoryActionsResponse[] { };
  private NamServiceResponse[] _namServicesOverview = new NamServiceResponse[] { };

  /// <summary>
  /// TransportsOverview
  /// </summary>
  public Leistungen[] TransportsOverview
  {
    get
    {
      return _transportsOverview;
    }
    set
    {
      if (value != null)
      {
        _transportsOverview = value;
        PopulatedAt = DateTimeOffset.Now;
      }
      else
      {
        // Clearing with null leaves PopulatedAt unchanged. IsPopulated still reports false
        // afterwards, because the array is empty.
        _transportsOverview = new Leistungen[] { };
      }
    }
  }

  public MandatoryActionsResponse[] MandatoryActionsOverview
  {
    get
    {
      return _mandatoryActionsOverview;
    }
    set
    {
      if (value != null)
      {
        _mandatoryActionsOverview = value;
      }
      else
      {
        _mandatoryActionsOverview = [];
      }
    }
  }

  public NamServiceResponse[] NamServicesOverview
  {
    get
    {
      return _namServicesOverview;
    }
    set
    {
      if (value != null)
      {
        _namServicesOverview = value;
      }
      else
      {
        _namServicesOverview = [];
      }
    }
  }

  /// <summary>
  /// The TimeSpan is 1 minute 30 seconds. For example, data set 60 seconds ago with one transport
  /// gives true. Data set 100 seconds ago, or fresh but empty, gives false.
  /// </summary>
  public bool IsPopulated =>
    this.PopulatedAt.HasValue &&
    DateTimeOffset.Now.Subtract(this.PopulatedAt.Value) < new TimeSpan(0, 0, 1, 30) &&
    this._transportsOverview.Any();

  public DateTimeOffset? PopulatedAt { get; set; }

  /// <summary>
  /// This flag is set on its own and does not change when MandatoryActionsOverview is assigned.
  /// </summary>
  public bool IsPopulatedMandatoryActions { get; set; }
}
