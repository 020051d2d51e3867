/*
 * Refit client posting a CustomerOrderDtoRequest to /CustomerOrder/GetCustomerOrder and reading
 * back a CustomerOrderDtoResponse.
 */
using GalroVex.Shared.Models.CustomerOrder;
using Refit;

namespace GalroVex.Mobile.App.Interfaces.RemoteServices;

public interface ICustomerOrderRemote
{
    [Post("/CustomerOrder/GetCustomerOrder")]
    Task<CustomerOrderDtoResponse> GetCustomerOrder(CustomerOrderDtoRequest request);
}
