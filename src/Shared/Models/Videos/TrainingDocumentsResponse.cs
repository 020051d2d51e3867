/*
 * Reply listing training documents, reusing the Video type for each entry.
 */
using System.Collections.Generic;

namespace GalroVex.Shared.Models.Videos
{
    public class TrainingDocumentsResponse
    {
        public List<Video> TrainingDocumentsList { get; set; }
    }
}
