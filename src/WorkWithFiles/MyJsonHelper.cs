/*
 * Converts between JSONObject trees and typed values. Each reader looks up a named field, checks
 * its JSON type and converts it, or falls back to a default when the field is absent or of another
 * type. GetDictStringObject hands nested values to the private ToObject, which recurses through
 * objects and arrays. GetVector3Field reads the same x/y/z layout that AddVector3 writes, and
 * GetListStringField reads string arrays like those AddListString writes. The helpers keep no
 * state, so calls can be made in any order.
 */
using System.Collections.Generic;
using Assets.Scripts.Models.Base;
using UnityEngine;

namespace Assets.Scripts.WorkWithFiles
{
    /// <summary>
    /// Typed reads and writes of JSONObject fields; a missing field gives the default value, an
    /// empty list or an empty dictionary.
    /// </summary>
    public static class MyJsonHelper
    {
        /// <summary>
        /// A field that is present but of another type, such as a number where a string is
        /// expected, also gives defaultValue; it is not converted.
        /// </summary>
        public static string GetStringField(JSONObject json, string name, string defaultValue = null)
        {
            JSONObject field = json.GetField(name);
            return field != null && field.type == JSONObject.Type.STRING ? field.str : defaultValue;
        }

        public static int GetIntField(JSONObject json, string name, int defaultValue = 0)
        {
            JSONObject field = json.GetField(name);
            // The cast truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            return field != null && field.type == JSONObject.Type.NUMBER ? (int)field.n : defaultValue;
        }

        /// <summary>
        /// There is no default parameter, so an absent or non-number field always gives 0.
        /// </summary>
        public static float GetFloatField(JSONObject json, string name)
        {
            JSONObject field = json.GetField(name);
            return field != null && field.type == JSONObject.Type.NUMBER ? field.n : 0f;
        }

        public static bool GetBoolField(JSONObject json, string name, bool defaultValue = false)
        {
            JSONObject field = json.GetField(name);
            return field != null && field.type == JSONObject.Type.BOOL ? field.b : defaultValue;
        }

        public static List<string> GetListStringField(JSONObject json, string name)
        {
            var result = new List<string>();
            JSONObject field = json.GetField(name);
            if (field != null && field.type == JSONObject.Type.ARRAY)
            {
                // Elements are added by their str without checking each element's type.
                foreach (JSONObject item in field.list)
                {
                    result.Add(item.str);
                }
            }
            return result;
        }

        /// <summary>
        /// Reads an object of numbers, e.g. a recipe { "wood": 2 }.
        /// </summary>
        public static Dictionary<string, int> GetDictStringInt(JSONObject json, string name)
        {
            var result = new Dictionary<string, int>();
            JSONObject field = json.GetField(name);
            if (field != null && field.type == JSONObject.Type.OBJECT)
            {
                // keys and list are parallel, so keys[i] names list[i]. Values are truncated as in
                // GetIntField, so {"wood": 2.5} gives wood = 2, and a repeated key keeps its last
                // value.
                for (int i = 0; i < field.keys.Count; i++)
                {
                    result[field.keys[i]] = (int)field.list[i].n;
                }
            }
            return result;
        }

        /// <summary>
        /// Reads an object as plain values: nested objects become dictionaries, arrays lists.
        /// </summary>
        public static Dictionary<string, object> GetDictStringObject(JSONObject json, string name)
        {
            JSONObject field = json.GetField(name);
            // The cast holds because ToObject returns a Dictionary for every OBJECT.
            return field != null && field.type == JSONObject.Type.OBJECT
                ? (Dictionary<string, object>)ToObject(field)
                : new Dictionary<string, object>();
        }

        private static object ToObject(JSONObject json)
        {
            switch (json.type)
            {
                case JSONObject.Type.STRING:
                    return json.str;
                case JSONObject.Type.NUMBER:
                    // Numbers come back boxed as float, not int, so {"a": 3} gives 3f and callers
                    // must unbox a float.
                    return json.n;
                case JSONObject.Type.BOOL:
                    return json.b;
                case JSONObject.Type.OBJECT:
                    var dict = new Dictionary<string, object>();
                    for (int i = 0; i < json.keys.Count; i++)
                    {
                        dict[json.keys[i]] = ToObject(json.list[i]);
                    }
                    return dict;
                case JSONObject.Type.ARRAY:
                    var list = new List<object>();
                    foreach (JSONObject item in json.list)
                    {
                        list.Add(ToObject(item));
                    }
                    return list;
                // A NULL value maps to null, and inside an object its key is still kept with a
                // null value.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Reads an object of ranges, e.g. { "wood": { "min": 1, "max": 3 } }.
        /// </summary>
        public static Dictionary<string, Range> GetDictStringRange(JSONObject json)
        {
            var result = new Dictionary<string, Range>();
            // Takes the object itself rather than a named field and does not check its type, so
            // json must be an OBJECT with keys.
            for (int i = 0; i < json.keys.Count; i++)
            {
                result[json.keys[i]] = GetRange(json.list[i]);
            }
            return result;
        }

        /// <summary>
        /// Reads { "min": 1, "max": 3 }.
        /// </summary>
        public static Range GetRange(JSONObject json)
        {
            // A missing bound reads as 0, so {"min": 2} gives Range(2, 0).
            return new Range(GetIntField(json, "min"), GetIntField(json, "max"));
        }

        /// <summary>
        /// Reads { "x": 1, "y": 2, "z": 3 }, the form AddVector3 writes.
        /// </summary>
        public static Vector3 GetVector3Field(JSONObject json, string name)
        {
            JSONObject field = json.GetField(name);
            // Only an absent field gives Vector3.zero; inside a found field each missing
            // coordinate reads as 0.
            if (field == null)
            {
                return Vector3.zero;
            }
            return new Vector3(GetFloatField(field, "x"), GetFloatField(field, "y"), GetFloatField(field, "z"));
        }

        public static void AddVector3(JSONObject json, Vector3 vector, string name)
        {
            var field = new JSONObject(JSONObject.Type.OBJECT);
            // Coordinates go through the float AddField, so they are written at float precision
            // and read back by GetFloatField.
            field.AddField("x", vector.x);
            field.AddField("y", vector.y);
            field.AddField("z", vector.z);
            json.AddField(name, field);
        }

        public static void AddListString(JSONObject json, List<string> values, string name)
        {
            var field = new JSONObject(JSONObject.Type.ARRAY);
            foreach (string value in values)
            {
                // Each value goes in as a string element, which GetListStringField reads back
                // through its str.
                field.Add(value);
            }
            json.AddField(name, field);
        }
    }
}
