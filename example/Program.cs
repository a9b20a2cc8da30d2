/*
 * Console demo: it signs in, stores a persona name for each "id=name" argument and requests that
 * profile, then plays three 0.1 s frames while pumping Steam callbacks so that avatar loads are
 * delivered. Finally it prints the multiplayer privilege and opens the profile card of the first
 * argument.
 */
using System;
using PlatformTools.Core;
using PlatformTools.Platform.Steam;
using Steamworks;
using UnityEngine;

namespace PlatformTools.Example
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            SteamManager steam = SteamManager.Instance;
            steam.OnPlatformInitialized += () => Console.WriteLine("Signed in");
            steam.SignIn();
            foreach (var arg in args)
            {
                // Each argument must have the form id=name. Without an '=', pair[1] throws, and a
                // non-numeric id makes ulong.Parse throw.
                string[] pair = arg.Split('=');
                SteamFriends.SetFriendPersonaName(new CSteamID(ulong.Parse(pair[0])), pair[1]);
                steam.ProfileManager.GetProfile(pair[0], (id, profile) => Console.WriteLine(id + ": " + profile.Gamertag + " " + profile.Picture));
            }

            for (int frame = 0; frame < 3; frame++)
            {
                Time.PlayFrame(0.1f);
                SteamAPI.RunCallbacks();
            }

            Console.WriteLine("Multiplayer: " + steam.AccessManager.GetPrivilege(Privilege.Multiplayer).Allowed);
            if (args.Length > 0)
            {
                steam.ProfileManager.ShowProfileCard(args[0].Split('=')[0]);
            }
        }
    }
}
