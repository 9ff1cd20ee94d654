/*
 * Shape of a recognition response for JSON. It holds image strings, status fields and lists of
 * key-value results. CardData, Analysis and AsfCheck share one item type, while DocData carries a
 * list of accuracy strings for each key.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace pribeRel.Presentation.Contract
{
    /// <summary>
    /// Null properties are left out when this object is serialized.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class OCRResponseModel
    {
        public string RecognizedFrontImage { get; set; }
        public string RecognizedBackImage { get; set; }
        public string FaceImage { get; set; }
        public List<CardData> CardData { get; set; }
        public List<CardData> Analysis { get; set; }
        public List<CardData> AsfCheck { get; set; }
        public string StatusCode { get; set; }
        public string StatusMessage { get; set; }
        public List<DocData> DocData { get; set; }

        public OCRResponseModel()
        {

        }

    }

    public class CardData
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public string Accuracy { get; set; }
        public string IRN { get; set; }
    }

    public class DocData
    {
        public string Key { get; set; }
        public string Value { get; set; }
        public List<string> Accuracy { get; set; }
    }
}
