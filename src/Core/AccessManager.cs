/*
 * Caches privilege and permission states for a set number of seconds and fetches a fresh state
 * only when the kept entry is missing or expired. Both kinds share one dictionary: privileges are
 * keyed by the enum value, and permissions by a (permission, user id, user type) tuple. On a miss,
 * if the subclass can handle the request, its check runs and must store the result through
 * UpdatePrivilege or UpdatePermission before returning; otherwise an allowed state is stored. The
 * constructor also hooks OnFrameRateUpdate to the FrameUpdater tick.
 */
using System;
using System.Collections.Generic;
using PlatformTools.Common;
using UnityEngine;

namespace PlatformTools.Core
{
    public abstract class AccessManager : IAccessManager
    {
        public event Action<Privilege, bool, int> OnPrivilegeResolvedEvent;

        private readonly int _keepPrivilegeStateValidInSeconds;
        private readonly int _keepPermissionStateValidInSeconds;
        /// <summary>
        /// Maps each key to a pair of the realtimeSinceStartup at which it was stored and the
        /// state. Tuple and boxed enum keys compare by value, so the same query hits the same
        /// entry.
        /// </summary>
        private readonly Dictionary<object, KeyValuePair<float, object>> _keptStates = new Dictionary<object, KeyValuePair<float, object>>();

        protected AccessManager(int keepPrivilegeStateValidInSeconds, int keepPermissionStateValidInSeconds)
        {
            _keepPrivilegeStateValidInSeconds = keepPrivilegeStateValidInSeconds;
            _keepPermissionStateValidInSeconds = keepPermissionStateValidInSeconds;
            SingletonMonoBehaviour<FrameUpdater>.Instance.OnFrameUpdate += OnFrameRateUpdate;
        }

        public PrivilegeState GetPrivilege(Privilege privilege)
        {
            // For a privilege the subclass cannot handle, the stored fallback is allowed with
            // reason 0.
            return (PrivilegeState)GetState(privilege, _keepPrivilegeStateValidInSeconds, () => CanHandlePrivilege(privilege), () => CheckPrivilege(privilege),
                () => UpdatePrivilege(privilege, new PrivilegeState(privilege, true, 0)));
        }

        public PermissionState GetPermission(Permission permission, string targetUserId, UserType targetUserType)
        {
            // For a permission the subclass cannot handle, the stored fallback is allowed with an
            // empty reasons array.
            return (PermissionState)GetState(Tuple.Create(permission, targetUserId, targetUserType), _keepPermissionStateValidInSeconds, () => CanHandlePermission(permission),
                () => CheckPermission(permission, targetUserId, targetUserType), () => UpdatePermission(new PermissionState(permission, targetUserId, targetUserType, true, new int[0])));
        }

        public abstract void ResolvePrivilege(Privilege privilege);

        protected abstract void OnFrameRateUpdate();
        protected abstract bool CanHandlePrivilege(Privilege privilege);
        protected abstract void CheckPrivilege(Privilege privilege);
        protected abstract bool CanHandlePermission(Permission permission);
        protected abstract void CheckPermission(Permission permission, string targetUserId, UserType targetUserType);

        protected void UpdatePrivilege(Privilege privilege, PrivilegeState state)
        {
            _keptStates[privilege] = new KeyValuePair<float, object>(Time.realtimeSinceStartup, state);
        }

        protected void UpdatePermission(PermissionState state)
        {
            // The key is built from the state's own fields, so it matches the tuple that
            // GetPermission looks up.
            _keptStates[Tuple.Create(state.Permission, state.TargetUserId, state.TargetUserType)] = new KeyValuePair<float, object>(Time.realtimeSinceStartup, state);
        }

        protected void OnPrivilegeResolved(Privilege privilege, bool resolved, int result)
        {
            // Drops the kept privilege so that the next GetPrivilege fetches it again, then
            // notifies listeners.
            _keptStates.Remove(privilege);
            if (OnPrivilegeResolvedEvent != null)
            {
                OnPrivilegeResolvedEvent(privilege, resolved, result);
            }
        }

        private object GetState(object key, int validSeconds, Func<bool> canHandle, Action check, Action allow)
        {
            KeyValuePair<float, object> kept;
            // Example: with validSeconds 30 and an entry stored at 100, a call at 129.9 returns
            // the kept state and a call at 130 refetches. With 0, every call refetches.
            if (!_keptStates.TryGetValue(key, out kept) || Time.realtimeSinceStartup - kept.Key >= validSeconds)
            {
                // Removing the entry first means that a check which stores nothing cannot leave
                // the stale state in place.
                _keptStates.Remove(key);
                if (canHandle())
                {
                    check();
                }
                else
                {
                    allow();
                }
                // If nothing was stored, kept becomes the default pair and the method returns
                // null. On a hit, the same cached instance is returned.
                _keptStates.TryGetValue(key, out kept);
            }
            return kept.Value;
        }
    }
}
