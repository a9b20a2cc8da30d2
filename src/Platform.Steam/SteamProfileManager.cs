/*
 * Caches Steam profiles by user id string and passes changes to callbacks registered for each
 * user. GetProfile registers the callback and answers from the cache when it can. Otherwise it
 * builds a profile from the Steamworks persona name and large avatar handle. UpdateProfile stores
 * a profile and notifies callbacks only when it differs from the cached one. OnTimeUpdate fetches
 * every cached profile again, and UpdateTimeInSeconds supplies the configured interval. When the
 * avatar is still loading, an AvatarImageLoaded_t handler later fills in the picture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PlatformTools.Common;
using PlatformTools.Core;
using Steamworks;

namespace PlatformTools.Platform.Steam
{
    public class SteamProfileManager : TimeBalancedManager, IProfileManager
    {
        private readonly Dictionary<string, Profile> _cachedProfiles = new Dictionary<string, Profile>();
        private readonly Dictionary<string, List<Action<string, Profile>>> _profileCallbacks = new Dictionary<string, List<Action<string, Profile>>>();
        
        /// <summary>
        /// Ids with an avatar-load handler pending, so repeated fetches of one id add at most one
        /// handler until it fires.
        /// </summary>
        private readonly HashSet<string> _requestedPictures = new HashSet<string>();
        
        protected override int UpdateTimeInSeconds
        {
            get { return SingletonMonoBehaviour<SteamManager>.Instance.SteamConfig.SteamProfilesUpdateInterval; }
        }

        internal SteamProfileManager() { }

        protected override void OnTimeUpdate()
        {
            if (_cachedProfiles.Count < 1)
            {
                return;
            }
            
            // ToArray takes a copy because GetSteamProfile writes to _cachedProfiles during the
            // loop, which would break a live enumerator.
            foreach (var profile in _cachedProfiles.Values.ToArray())
            {
                GetSteamProfile(profile.Id);
            }
        }
        
        public void GetProfile(string steamUserId, Action<string, Profile> callback)
        {
            // Registering before the cache check means the caller also hears of later changes,
            // such as those from the periodic refresh.
            RegisterProfileCallback(steamUserId, callback);

            if (_cachedProfiles.ContainsKey(steamUserId))
            {
                Notify(callback, steamUserId, _cachedProfiles[steamUserId]);
                return;
            }

            GetSteamProfile(steamUserId);
        }

        private void GetSteamProfile(string steamUserId)
        {
            ulong ulongSteamUserId;
            // A failed parse leaves 0, so a non-numeric id queries Steam id 0 instead of throwing.
            ulong.TryParse(steamUserId,out ulongSteamUserId);
            CSteamID cSteamId = new CSteamID(ulongSteamUserId);
            string name = SteamFriends.GetFriendPersonaName(cSteamId);
            // Steamworks returns -1 while the avatar is still being fetched; the image handle is
            // kept as a string in the picture field.
            int picId = SteamFriends.GetLargeFriendAvatar(cSteamId);
            // For example, the persona name fills both gamertag fields, and a pending avatar puts
            // "-1" as the picture.
            Profile profile = new Profile(steamUserId, name, name, "name", picId.ToString(), "raw_data");
            UpdateProfile(steamUserId, profile);

            if (picId == -1 && !_requestedPictures.Contains(steamUserId))
            {
                _requestedPictures.Add(steamUserId);
                // The handler reads the id from the event, clears its pending mark so it can be
                // requested again, and replaces only the picture of a cached profile.
                new Callback<AvatarImageLoaded_t>(loaded => 
                {
                    _requestedPictures.Remove(loaded.m_steamID.ToString());
                    UpdateProfilePicture(loaded.m_steamID.ToString(), SteamFriends.GetLargeFriendAvatar(loaded.m_steamID).ToString());
                });
            }
        }

        private void UpdateProfile(string steamUserId, Profile profile)
        {
            // Relies on Profile.Equals, so a refresh that finds the same name and avatar notifies
            // nobody.
            if(_cachedProfiles.ContainsKey(steamUserId) && profile.Equals(_cachedProfiles[steamUserId]))
            {
                return;
            }

            _cachedProfiles[steamUserId] = profile;
            List<Action<string, Profile>> callbacks;
            if (_profileCallbacks.TryGetValue(steamUserId, out callbacks))
            {
                // A copy, so callbacks may unregister themselves during notification without
                // changing the list being walked.
                foreach (var callback in callbacks.ToArray())
                {
                    Notify(callback, steamUserId, profile);
                }
            }
        }

        private void UpdateProfilePicture(string steamUserId, string picture)
        {
            if (!_cachedProfiles.ContainsKey(steamUserId))
            {
                return;
            }
            
            var profile = _cachedProfiles[steamUserId];
            // A new Profile is built instead of changing the cached one, so the equality check in
            // UpdateProfile compares old against new.
            UpdateProfile(steamUserId, new Profile(profile.Id, profile.Gamertag, profile.UniqueGamertag, profile.Name, picture, profile.RawData));
        }

        public void RegisterProfileCallback(string steamUserId, Action<string, Profile> callback)
        { 
            if (!_profileCallbacks.ContainsKey(steamUserId))
            {
                _profileCallbacks[steamUserId] = new List<Action<string, Profile>>();
            }
            // The same delegate is added only once per user, so it is notified once per change.
            if (!_profileCallbacks[steamUserId].Contains(callback))
            {
                _profileCallbacks[steamUserId].Add(callback);
            }
        }

        public void UnregisterProfileCallback(string steamUserId, Action<string, Profile> callback)
        {
            if (!_profileCallbacks.ContainsKey(steamUserId))
            {
                return;
            }
            _profileCallbacks[steamUserId].Remove(callback);
            // The entry is dropped once its list is empty, so the dictionary keeps no ids without
            // listeners.
            if (_profileCallbacks[steamUserId].Count == 0)
            {
                _profileCallbacks.Remove(steamUserId);
            }
        }

        private void Notify(Action<string, Profile> callback, string steamUserId, Profile profile)
        {
            callback.Invoke(steamUserId, profile);
        }

        public void ShowProfileCard(string steamUserId)
        {
            SteamFriends.ActivateGameOverlayToWebPage("https://steamcommunity.com/profiles/" + steamUserId + "/");
        }
    }
}
