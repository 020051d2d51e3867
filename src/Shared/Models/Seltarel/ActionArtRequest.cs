/*
 * Extends the milestone meta request with one extra ActionArt string.
 */
namespace GalroVex.Shared.Models.Seltarel
{
    public class ActionArtRequest : MilestoneMetaRequest
    {
        public string ActionArt { get; set; }        
    }
}
