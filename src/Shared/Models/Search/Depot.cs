/*
 * Holds one id as a public field; Json.NET serializes public fields as well as properties.
 */
namespace GalroVex.Shared.Models.Search
{
    public class Depot
    {
        public string DepotfahrtId;
    }
}
