/*
 * Checks how a stored user record in JSON is parsed and written back. The record is turned into a
 * ParseUser, checked field by field, and then serialized two ways: GetSerializedJson gives a full
 * copy that parses again, and GetSerializedJsonToServer gives a reduced upload form. The tests
 * also cover moving old caps from PlayerPrefs into Money, and CloudSaveController creating its
 * saved-games system only once. Each test first loads the example level scene.
 */
using System.Reflection;
using Assets.Scripts.Controllers;
using Assets.Scripts.Network;
using Assets.Scripts.Network.Models;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// ParseUser must encrypt Money under this same key, or the AES.Decrypt checks against it
        /// fail.
        /// </summary>
        const string Key = "YOUR_AES_KEY_16B";

        /// <summary>
        /// Settings holds a second JSON document stored as an escaped string, and Money is plain
        /// text here. The record also carries password and Bonus, which the server form must leave
        /// out.
        /// </summary>
        const string StoredUser = "{\"objectId\":\"u1\",\"username\":\"bob\",\"password\":\"pw\",\"Settings\":\"{\\\\\\\"music\\\\\\\":1}\"," +
            "\"SaveData\":\"save\",\"ACL\":{\"*\":{\"read\":true},\"u1\":{\"read\":true,\"write\":true}},\"Money\":\"250\"," +
            "\"RealInAppHistory\":[\"p1\"],\"LocalInAppHistory\":[\"l1\",\"l2\"],\"RealInAppAnalytics\":[],\"Banned\":1," +
            "\"BoughtItemsAfterInApp\":3,\"Bonus\":7}";

        [Fact]
        public void ParseUserReadsAStoredUserAndWritesItBack()
        {
            // Loading the scene comes first because ParseUser reads and changes PlayerPrefs, which
            // belong to the scene's engine state.
            Example.LevelScene.Load();
            var user = new ParseUser(StoredUser);
            Assert.Equal(("u1", "bob", "pw", "save"), (user.Id, user.UserName, user.Password, user.SaveData));
            Assert.Equal(1, user.Settings.GetField("music").n);
            // In memory Money is kept encrypted, so it differs from "250" but decrypts back to it.
            Assert.NotEqual("250", user.Money);
            Assert.Equal("250", AES.Decrypt(user.Money, Key));
            Assert.Equal(new[] { "l1", "l2" }, user.LocalInAppHistory);
            Assert.Equal((1, 3, 7), (user.Banned, user.BoughtItemsAfterInApp, user.Bonus));

            // The full serialization writes Money back in plain text, so parsing it again gives
            // the same user and the same ACL write right for u1.
            var copy = new ParseUser(user.GetSerializedJson().ToString());
            Assert.Equal("250", copy.GetSerializedJson().GetField("Money").str);
            Assert.Equal((user.Id, 1f, "p1", 7), (copy.Id, copy.Settings.GetField("music").n, copy.RealInAppHistory[0], copy.Bonus));
            Assert.True(copy.UserAcl.Serialize().GetField("u1").GetField("write").b);

            // The upload form keeps plain-text Money and the public read ACL but drops the
            // password and Bonus.
            var toServer = user.GetSerializedJsonToServer();
            Assert.Equal("250", toServer.GetField("Money").str);
            Assert.False(toServer.HasField("password") || toServer.HasField("Bonus"));
            Assert.True(toServer.GetField("ACL").GetField("*").GetField("read").b);
        }

        /// <summary>
        /// Row 1: 250 + 5 PlayerCaps gives 255, and PlayerCaps is used up, so a second parse gives
        /// 250. Row 2: FinInfo 49 gives 7, so 250 + 7 = 257; PlayerCaps 5 is left as it was, so a
        /// second parse gives 255.
        /// </summary>
        [Theory]
        [InlineData(0, 5, 255, 0)]
        [InlineData(49, 5, 257, 5)]      // FinInfo holds the square of the caps, and wins over PlayerCaps
        public void OldCapsAreAddedOnce(int finInfo, int playerCaps, int money, int capsLeft)
        {
            Example.LevelScene.Load();
            if (finInfo > 0) PlayerPrefs.SetString("FinInfo", AES.Encrypt(finInfo.ToString(), Key));
            if (playerCaps > 0) PlayerPrefs.SetInt("PlayerCaps", playerCaps);
            Assert.Equal(money.ToString(), AES.Decrypt(new ParseUser(StoredUser).Money, ""));
            Assert.False(PlayerPrefs.HasKey("FinInfo"));
            Assert.Equal(capsLeft, PlayerPrefs.GetInt("PlayerCaps", 0));
            // Parsing the same stored record again shows that caps already used are not added a
            // second time.
            Assert.Equal((250 + capsLeft).ToString(), AES.Decrypt(new ParseUser(StoredUser).Money, ""));
        }

        [Fact]
        public void CloudSaveControllerSetsUpTheSavedGamesControllerOnce()
        {
            var gm = Example.LevelScene.Load();
            // The private static field is cleared through reflection so that no earlier test's
            // instance counts as the first one.
            var field = typeof(CloudSaveController).GetField("_googleCloudSaveSystem", BindingFlags.NonPublic | BindingFlags.Static);
            field.SetValue(null, null);
            new GameObject("Cloud").AddComponent<CloudSaveController>().Initialize(gm);
            var first = field.GetValue(null);
            Assert.NotNull(first);
            new GameObject("Cloud2").AddComponent<CloudSaveController>().Initialize(gm);
            // A second controller's Initialize must reuse the instance the first one created and
            // not replace it.
            Assert.Same(first, field.GetValue(null));
            Assert.Empty(Host.Errors);
        }
    }
}
