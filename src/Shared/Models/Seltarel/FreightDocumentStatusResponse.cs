/*
 * Freight document status reply: a status with a title, waiting reasons, rejection reasons, and
 * whether uploading freight documents is allowed. Each reason pairs a WebKey with a title.
 * Rejection reasons nest their own waiting reasons and flag whether an original is required.
 */
namespace GalroVex.Shared.Models.Seltarel
{
    public class FreightDocumentStatusResponse
    {
        public string FrachtdokumentStatus { get; set; }
        public string FrachtdokumentStatusTitle { get; set; }
        public Wartegruende[] Wartegruende { get; set; }
        public Ablehngruende[] Ablehngruende { get; set; }
        public bool FrachtdokumenteUploadErlaubt { get; set; }
    }

    public class Wartegruende
    {
        public string WebKey { get; set; }
        public string WebKeyWartegruendeTitle { get; set; }
    }

 
    public class Ablehngruende
    {
        public string WebKey { get; set; }
        public string WebKeyAblehngruendeTitle { get; set; }
        public AblehnWartegruende[] AblehnWartegruende { get; set; }
        public bool IsOriginalErforderlich { get; set; }
    }


    public class AblehnWartegruende
    {
        public string WebKey { get; set; }
        public string WebKeyAblehnWartegruendeTitle { get; set; }
    }
}
