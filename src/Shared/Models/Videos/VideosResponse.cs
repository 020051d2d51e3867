/*
 * Holds two video lists, one for login and one for tutorials; each entry gives an id, a web key
 * and a name.
 */
using System.Collections.Generic;

namespace GalroVex.Shared.Models.Videos
{
    public class VideosResponse
    {
        public List<Video> LoginVideoList { get; set; }
        public List<Video> VideoTutorialsList { get; set; }
    }

    public class Video
    {
        public string VideoId { get; set; }
        public string VideoWebKey { get; set; }
        public string VideoName { get; set; }
    }
}
