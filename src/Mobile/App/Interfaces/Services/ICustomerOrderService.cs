/*
 * Declares one async lookup that returns a CustomerOrderDtoResponse for two string ids.
 */
using GalroVex.Shared.Models.CustomerOrder;

namespace GalroVex.Mobile.App.Interfaces.Services;

public interface ICustomerOrderService
{
    Task<CustomerOrderDtoResponse> GetCustomerOrder(string kundenauftragsId, string kundenauftragsMeilensteinId);
}
