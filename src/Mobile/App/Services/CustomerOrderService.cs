/*
 * Fetches one customer order by order id and milestone id through a Refit client. The auth token
 * it sends depends on whether the app is in a guest login session.
 */
using GalroVex.Mobile.App.Helpers;
using GalroVex.Mobile.App.Interfaces.DataAccess;
using GalroVex.Mobile.App.Interfaces.RemoteServices;
using GalroVex.Mobile.App.Interfaces.Services;
using GalroVex.Shared.Models.CustomerOrder;
using Refit;

namespace GalroVex.Mobile.App.Services;

public class CustomerOrderService : ICustomerOrderService
{
    private readonly ICustomerOrderRemote _customerOrderRemote;
    private readonly ISettingsRepository _settingsRepository;

    public CustomerOrderService(IHttpClientService httpClientService, ISettingsRepository settingsRepository)
    {
        _customerOrderRemote = RestService.For<ICustomerOrderRemote>(httpClientService.HttpClient, httpClientService.RefitSettings);
        _settingsRepository = settingsRepository;
    }
    
    public async Task<CustomerOrderDtoResponse> GetCustomerOrder(string kundenauftragsId,
        string kundenauftragsMeilensteinId)
    {
        string authToken;
        // Guest sessions send the separately stored guest token, and all other sessions send the
        // regular token. The static flag is read on each call, so a login change applies to the
        // next request.
        if (App.IsGuestLoginSession)
        {
            authToken = await _settingsRepository.GetGuestSessionAuthToken();
        }
        else
        {
            authToken = await _settingsRepository.GetAuthToken();
        }
        var request = new CustomerOrderDtoRequest
        {
            CustomerOrderId = kundenauftragsId,
            TransportMilestoneId = kundenauftragsMeilensteinId,
            AuthToken = authToken,
            Language = await _settingsRepository.GetLanguageCode()
        };
        return await _customerOrderRemote.GetCustomerOrder(request);
    }
}
