/*
 * xUnit tests that check SteamManager against the Steamworks and UnityEngine classes under stubs,
 * advancing the clock with Time.PlayFrame and delivering avatar loads with SteamAPI.RunCallbacks.
 * Each test gets a new SteamManager, but static state such as persona names, the avatar queue and
 * the clock carries over from earlier tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using PlatformTools.Core;
using PlatformTools.Platform.Steam;
using Steamworks;
using UnityEngine;
using Xunit;

namespace PlatformTools.Tests
{
    public class SteamManagerTests
    {
        private static SteamManager Start()
        {
            // Removes the live SteamManager so that Instance builds a new one, which reads its
            // config again. On the first call none exists, and removing null changes nothing.
            SteamManager.Destroy(SteamManager.FindObjectOfType<SteamManager>());
            return SteamManager.Instance;
        }

        [Fact]
        public void StartsFromTheShippedConfigOnly()
        {
            // 120 comes from the shipped Resources/SteamConfig.asset.
            Assert.Equal(120, Start().SteamConfig.SteamProfilesUpdateInterval);
            string asset = AppContext.BaseDirectory + "Resources/SteamConfig.asset";
            File.Move(asset, asset + ".off");
            Exception missing = Record.Exception(() => Start());
            // The file is moved back before the assert, so a failure cannot leave it missing for
            // later tests.
            File.Move(asset + ".off", asset);
            Assert.Equal("Missing config for Steam", missing.Message);
        }

        [Fact]
        public void SignInRaisesPlatformInitialized()
        {
            IPlatformManager steam = Start();
            bool initialized = false;
            steam.OnPlatformInitialized += () => initialized = true;
            // The event must fire inside SignIn, because no frame or callback runs before the
            // assert.
            steam.SignIn();
            Assert.True(initialized);
        }

        [Fact]
        public void FriendListIsEmpty()
        {
            IFriendlistManager friends = Start().FriendlistManager;
            List<Profile> friendList = null;
            // The callback must run before GetFriendsList returns; otherwise friendList stays
            // null.
            friends.GetFriendsList(list => friendList = list);
            Assert.Empty(friendList);
            Assert.False(friends.IsFriendWith("7"));
        }

        [Fact]
        public void ProfileGetsItsAvatarAndIsRefreshedOnTheInterval()
        {
            IProfileManager profiles = Start().ProfileManager;
            var seen = new List<string>();
            Action<string, Profile> callback = (id, profile) => seen.Add(profile.Gamertag + profile.Picture);
            Action<string> rename = name => SteamFriends.SetFriendPersonaName(new CSteamID(7), name);
            rename("Ann");
            // Ann-1 is expected first: the avatar is not loaded yet, so the picture is -1 and user
            // 7 is queued. RunCallbacks then loads it as handle 1, giving Ann1.
            profiles.GetProfile("7", callback);
            SteamAPI.RunCallbacks();
            rename("Bob");
            // At 119 s the 120 s refresh interval has not passed, so Bob is never reported. The
            // next 1 s reaches 120 and reports Cid1.
            Time.PlayFrame(119);
            rename("Cid");
            Time.PlayFrame(1);
            // A further interval refreshes an unchanged profile, and the test expects Cid1 not to
            // be reported twice.
            Time.PlayFrame(120);
            profiles.UnregisterProfileCallback("7", callback);
            rename("Dan");
            // After unregistering, the rename to Dan must not reach the callback.
            Time.PlayFrame(120);
            Assert.Equal(new[] { "Ann-1", "Ann1", "Cid1" }, seen);
        }

        [Fact]
        public void ProfileCardOpensTheSteamCommunityPage()
        {
            var output = new StringWriter();
            Console.SetOut(output);
            Start().ProfileManager.ShowProfileCard("7");
            // The overlay call prints its URL, so the captured console output shows which page
            // opened.
            Assert.Contains("https://steamcommunity.com/profiles/7/", output.ToString());
        }

        [Fact]
        public void PrivilegesAndPermissionsAreAllowedKeptAndResolved()
        {
            IAccessManager access = Start().AccessManager;
            string resolved = null;
            access.OnPrivilegeResolvedEvent += (privilege, ok, result) => resolved = privilege + " " + ok + " " + result;
            PrivilegeState kept = access.GetPrivilege(Privilege.Multiplayer);
            Time.PlayFrame(29);
            // After 29 s the same instance comes back; after 30 s in total the entry has expired,
            // so the expected lifetime is 30 s.
            Assert.Same(kept, access.GetPrivilege(Privilege.Multiplayer));
            Time.PlayFrame(1);
            Assert.NotSame(kept, access.GetPrivilege(Privilege.Multiplayer));
            Assert.True(kept.Allowed && access.GetPermission(Permission.ViewProfile, "7", UserType.CrossPlatform).Allowed);
            access.ResolvePrivilege(Privilege.Multiplayer);
            // ResolvePrivilege must raise the event before returning, with success true and result
            // 0.
            Assert.Equal("Multiplayer True 0", resolved);
        }
    }
}
