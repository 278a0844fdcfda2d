/*
 * Turns a permission map into a JSONObject for sending. Serialize passes the map given to the
 * constructor through ToJson, which rebuilds nested dictionaries as objects and lists as arrays,
 * and maps bool, float and string leaves to their JSON types. The map is held by reference rather
 * than copied, so later changes to it show up in the next Serialize.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Network.Models.ACL
{
    /// <summary>
    /// A Parse access control list: for each user id (or "*" for everyone) its permissions, such
    /// as { "read": true, "write": true }.
    /// </summary>
    public class ACL
    {
        private readonly Dictionary<string, object> _permissions;

        public ACL(Dictionary<string, object> permissions)
        {
            _permissions = permissions;
        }

        public JSONObject Serialize()
        {
            return ToJson(_permissions);
        }

        /// <summary>
        /// Recursion follows the map's nesting; for example { "*": { "read": true } } becomes an
        /// object holding an object holding a BOOL.
        /// </summary>
        private static JSONObject ToJson(object value)
        {
            var dict = value as Dictionary<string, object>;
            if (dict != null)
            {
                var json = new JSONObject(JSONObject.Type.OBJECT);
                foreach (KeyValuePair<string, object> pair in dict)
                {
                    json.AddField(pair.Key, ToJson(pair.Value));
                }
                return json;
            }
            var list = value as List<object>;
            if (list != null)
            {
                var json = new JSONObject(JSONObject.Type.ARRAY);
                foreach (object item in list)
                {
                    json.Add(ToJson(item));
                }
                return json;
            }
            if (value is bool)
            {
                return new JSONObject(JSONObject.Type.BOOL) { b = (bool)value };
            }
            if (value is float)
            {
                return new JSONObject(JSONObject.Type.NUMBER) { n = (float)value };
            }
            if (value is string)
            {
                return new JSONObject(JSONObject.Type.STRING) { str = (string)value };
            }
            // Null, int, double and any other leaf type end up here as a default JSONObject.
            return new JSONObject();
        }
    }
}
