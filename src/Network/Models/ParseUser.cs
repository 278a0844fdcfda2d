/*
 * Holds one user's account record and converts it to and from JSON. One constructor builds a new
 * local user with default values. The other parses a stored or server JSON record, and while doing
 * so it adds any currency left in older local preference keys into Money and deletes those keys.
 * Money is kept encrypted in memory and is decrypted only when one of the two serializers builds
 * its output.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Network.Models.ACL;
using Assets.Scripts.WorkWithFiles;
using RestSharp;
using UnityEngine;

namespace Assets.Scripts.Network.Models {
    public class ParseUser {

        /// <summary>
        /// Builds a user that has no server record yet: Id and SessionToken hold the literal
        /// "none", and Money starts as an encrypted zero. LastTransactionId is -1 here, whereas the
        /// JSON constructor leaves it at 0.
        /// </summary>
        public ParseUser(string userName, string pass, int banned) {
            Id = "none";
            UserName = userName;
            Password = pass;
            IsLoggedIn = false;
            Settings = null;
            SaveData = string.Empty;
            UserAcl = null;
            SessionToken = "none";
            Money = AES.Encrypt ("0", "YOUR_AES_KEY_16B");
            RealInAppHistory = new List<string> ();
            LocalInAppHistory = new List<string> ();
            Banned = banned;
            Bonus = 0;
            IsDirty = true;
            RealInAppAnalytics = new List<string> ();
            LastTransactionId = -1;
            BoughtItemsAfterInApp = 0;
        }

        public ParseUser(string input) {
            var objectFromInput = new JSONObject(input);
            Id = MyJsonHelper.GetStringField(objectFromInput, "objectId", string.Empty);
            UserAcl = new ACL.ACL(MyJsonHelper.GetDictStringObject(objectFromInput, "ACL"));
            UserName = MyJsonHelper.GetStringField(objectFromInput, "username", string.Empty);
            Password = MyJsonHelper.GetStringField(objectFromInput, "password", string.Empty);
            var settings = MyJsonHelper.GetStringField(objectFromInput, "Settings", string.Empty);
            // Settings arrives as an escaped string (the serializers write it through
            // EscapeStringValue). Stripping the backslashes lets the nested JSON parse as an
            // object.
            settings = settings.Replace("\\", string.Empty);
            Settings = new JSONObject(settings);
            SaveData = MyJsonHelper.GetStringField(objectFromInput, "SaveData", string.Empty);
            string money = MyJsonHelper.GetStringField(objectFromInput, "Money", "0");
            // GetOldCaps deletes the keys it reads, so the old amount is added only on the first
            // parse after it was stored. Example: Money "100" with old caps 50 becomes "150".
            // Money is converted with Convert.ToInt32 only when caps are found, so a non-numeric
            // Money throws only in that case.
            int oldCaps = GetOldCaps();
            if (oldCaps != 0)
            {
                money = (Convert.ToInt32(money) + oldCaps).ToString();
            }
            Money = AES.Encrypt(money, "YOUR_AES_KEY_16B");
            RealInAppHistory = MyJsonHelper.GetListStringField(objectFromInput, "RealInAppHistory");
            LocalInAppHistory = MyJsonHelper.GetListStringField(objectFromInput, "LocalInAppHistory");
            RealInAppAnalytics = MyJsonHelper.GetListStringField(objectFromInput, "RealInAppAnalytics");
            Banned = MyJsonHelper.GetIntField(objectFromInput, "Banned", 0);
            BoughtItemsAfterInApp = MyJsonHelper.GetIntField(objectFromInput, "BoughtItemsAfterInApp", 0);
            Bonus = MyJsonHelper.GetIntField(objectFromInput, "Bonus", 0);
            // SessionToken is not read from the record, so it stays null until it is assigned.
            IsLoggedIn = false;
            IsDirty = true;
        }

        public bool IsDirty { get; set; }

        public string Id { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public bool IsLoggedIn { get; set; }

        public JSONObject Settings { get; set; }

        public string SaveData { get; set; }

        public ACL.ACL UserAcl { get; set; }

        public string SessionToken { get; set; }

        public string Money { get; set; }

        public List<string> RealInAppHistory { get; set; }

        public List<string> LocalInAppHistory { get; set; }

        public int Banned { get; set; }

        public int Bonus { get; set; }

        public int LastTransactionId { get; set; }

        public int BoughtItemsAfterInApp { get; set; }

        public List<string> RealInAppAnalytics { get; set; }

        /// <summary>
        /// Returns currency left by older storage and removes it. FinInfo takes priority: its
        /// decrypted text is converted to an int, and the integer part of its square root is
        /// returned. For example, 2500 gives 50, and 2510 also gives 50 because the cast truncates.
        /// Otherwise the PlayerCaps int is returned, or 0 when neither key exists.
        /// </summary>
        private int GetOldCaps() {
            if (PlayerPrefs.HasKey("FinInfo"))
            {
                int res = 0;
                string finInfo = PlayerPrefs.GetString("FinInfo");
                string decrypt = AES.Decrypt(finInfo, "");
                int x = Convert.ToInt32(decrypt);

                res = (int)Math.Sqrt(x);
                PlayerPrefs.DeleteKey("FinInfo");
                return res;
            }
            
            int PlayerCaps = 0;
            if (PlayerPrefs.HasKey("PlayerCaps"))
            {
                PlayerCaps = PlayerPrefs.GetInt("PlayerCaps");
                PlayerPrefs.DeleteKey("PlayerCaps");
            }
            return PlayerCaps;
        }

        /// <summary>
        /// Writes the full record, including objectId, username, password and Bonus. Settings is
        /// written as an escaped string, which the JSON constructor unescapes. A null ACL becomes
        /// an empty object.
        /// </summary>
        public JSONObject GetSerializedJson() {
            var jo = new JSONObject();
            jo.AddField("objectId", Id);
            jo.AddField("username", UserName);
            jo.AddField("password", Password);
            jo.AddField("Settings", Settings != null ? ParseRestApi.EscapeStringValue(Settings.ToString()) : string.Empty);
            jo.AddField("SaveData", SaveData);
            jo.AddField("ACL", UserAcl != null ? UserAcl.Serialize() : new JSONObject());
            // Money is written decrypted, because the JSON constructor reads it as a plain numeric
            // string under the same field name.
            jo.AddField("Money", AES.Decrypt(Money, ""));
            MyJsonHelper.AddListString(jo, RealInAppHistory, "RealInAppHistory");
            MyJsonHelper.AddListString(jo, LocalInAppHistory, "LocalInAppHistory");
            MyJsonHelper.AddListString(jo, RealInAppAnalytics, "RealInAppAnalytics");
            jo.AddField("Banned", Banned);
            jo.AddField("BoughtItemsAfterInApp", BoughtItemsAfterInApp);
            jo.AddField("Bonus", Bonus);
            return jo;
        }

        /// <summary>
        /// Builds the payload sent to the server. It leaves out objectId, username, password and
        /// Bonus, and writes every other field the same way GetSerializedJson does.
        /// </summary>
        public JSONObject GetSerializedJsonToServer() {
            var jo = new JSONObject();
            jo.AddField("Settings", Settings != null ? ParseRestApi.EscapeStringValue(Settings.ToString()) : string.Empty);
            jo.AddField("SaveData", SaveData);
            jo.AddField("ACL", UserAcl != null ? UserAcl.Serialize() : new JSONObject());
            jo.AddField("Money", AES.Decrypt(Money, ""));
            MyJsonHelper.AddListString(jo, RealInAppHistory, "RealInAppHistory");
            MyJsonHelper.AddListString(jo, LocalInAppHistory, "LocalInAppHistory");
            MyJsonHelper.AddListString(jo, RealInAppAnalytics, "RealInAppAnalytics");
            jo.AddField("Banned", Banned);
            jo.AddField("BoughtItemsAfterInApp", BoughtItemsAfterInApp);
            return jo;
        }
    }
}
