/*
 * Holds a resource producer's settings read from JSON: a range for each resource name, a
 * product-size range, and whether to self-destroy when empty, which defaults to false;
 * DefaultPrefab is not read from the JSON.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Base;
using Assets.Scripts.WorkWithFiles;

namespace Assets.Scripts.Models
{
    public class ProducerTemplate
    {
        public Dictionary<string, Range> Resources { get; private set; }
        public Range ProductSize { get; private set; }
        public bool SelfDestroyWhenEmpty { get; set; }

        public string DefaultPrefab { get; set; }
            
        public ProducerTemplate(JSONObject json)
        {
            Resources = MyJsonHelper.GetDictStringRange(json["resources"]);
            ProductSize = MyJsonHelper.GetRange(json["product_size"]);
            SelfDestroyWhenEmpty = MyJsonHelper.GetBoolField(json, "destroy_when_empty", false);
        }
    }
}
