/*
 * Save record for one add-on on a construction piece. It uses the same JSON field names as the
 * main record but has no position, rotation or nested list.
 */
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    public class CustomConstructionObjectSaveModel
    {
        public string Id;
        public string BaseItemName;
        public string ParentId;
        public int ParentPlacerId;
        public float Hp;

        /// <summary>
        /// Hp is optional and becomes 0 when missing. ParentPlacerId indexes the owner's list of
        /// custom placers, in the order the owner found them.
        /// </summary>
        public CustomConstructionObjectSaveModel(JSONObject jsonObject)
        {
            BaseItemName = jsonObject.GetField("BaseItemName").str;
            Id = jsonObject.GetField("Id").str;
            ParentId = jsonObject.GetField("ParentId").str;
            ParentPlacerId = (int)jsonObject.GetField("ParentPlacerId").n;
            Hp = !jsonObject.HasField("Hp") ? 0f : jsonObject["Hp"].n;
        }

        public CustomConstructionObjectSaveModel()
        {
        }

        public JSONObject GetSerializedJson()
        {
            var jsonObject = new JSONObject();
            jsonObject.AddField("BaseItemName", BaseItemName);
            jsonObject.AddField("Id", Id);
            jsonObject.AddField("ParentId", ParentId);
            jsonObject.AddField("ParentPlacerId", ParentPlacerId);
            jsonObject.AddField("Hp", Hp);
            return jsonObject;
        }

    }
}
