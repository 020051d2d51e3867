using System.Web;

namespace GalroVex.Shared.Models.Search
{
}
