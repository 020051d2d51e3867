/*
 * Partner request that wraps one EmptyTruck offer.
 */
using GalroVex.Shared.Models.Form;

namespace GalroVex.Shared.Models.Form
{
    public class EmptyTruckRequest : PartnerRequest
    {
        public EmptyTruck EmptyTruck { get; set; }
    }
}
