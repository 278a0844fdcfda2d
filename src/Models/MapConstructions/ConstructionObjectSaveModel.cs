/*
 * Flat save record for a construction piece, converted to and from JSON with the same field names
 * in both directions. Custom add-ons nest inside it as an array of
 * CustomConstructionObjectSaveModel records.
 */
using System.Collections.Generic;
using Assets.Scripts.WorkWithFiles;
using UnityEngine;

namespace Assets.Scripts.Models.MapConstructions
{
    public class ConstructionObjectSaveModel
    {
        public string Id;
        public string BaseItemName;
        public string ParentId;
        public int ParentPlacerId;
        public float Hp;
        public Vector3 Position;
        public Vector3 Rotation;
        public List<CustomConstructionObjectSaveModel> CustomObjects;

        /// <summary>
        /// Hp and CustomObjects may be absent, which gives 0 and an empty list; the other fields
        /// are read without a check. ParentPlacerId is stored as a JSON number and truncated to
        /// int.
        /// </summary>
        public ConstructionObjectSaveModel(JSONObject jsonObject)
        {

            BaseItemName = jsonObject["BaseItemName"].str;
            Id = jsonObject["Id"].str;
            ParentId = jsonObject["ParentId"].str;
            ParentPlacerId = (int)jsonObject["ParentPlacerId"].n;
            Hp = !jsonObject.HasField("Hp") ? 0f : jsonObject["Hp"].n;

            Position = MyJsonHelper.GetVector3Field(jsonObject, "Position");
            Rotation = MyJsonHelper.GetVector3Field(jsonObject, "Rotation");

            CustomObjects = new List<CustomConstructionObjectSaveModel>();
            if (jsonObject.HasField("CustomObjects"))
            {
                foreach (var item in jsonObject.GetField("CustomObjects").list)
                {
                    CustomObjects.Add(new CustomConstructionObjectSaveModel(item));
                }
            }
        }

        /// <summary>
        /// Leaves CustomObjects null, so it must be assigned before GetSerializedJson, whose loop
        /// would otherwise throw NullReferenceException.
        /// </summary>
        public ConstructionObjectSaveModel()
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

            MyJsonHelper.AddVector3(jsonObject, Position, "Position");
            MyJsonHelper.AddVector3(jsonObject, Rotation, "Rotation");


            // The array is written even when empty, so a reload always finds the field.
            var arrjson = new JSONObject(JSONObject.Type.ARRAY);
            foreach (var item in CustomObjects)
            {
                arrjson.Add(item.GetSerializedJson());
            }
            jsonObject.AddField("CustomObjects", arrjson);
            return jsonObject;
        }
    }
}
