/*
 * Gives subclasses a periodic OnTimeUpdate: the constructor subscribes to the FrameUpdater tick,
 * and a tick calls OnTimeUpdate once UpdateTimeInSeconds of real time has passed since
 * construction or the last call. With 120, a tick at 119 s does nothing and the tick at 120 s
 * fires.
 */
using UnityEngine;

namespace PlatformTools.Common
{
    public abstract class TimeBalancedManager
    {
        private float _lastUpdateTime;

        protected abstract int UpdateTimeInSeconds { get; }

        protected TimeBalancedManager()
        {
            _lastUpdateTime = Time.realtimeSinceStartup;
            SingletonMonoBehaviour<FrameUpdater>.Instance.OnFrameUpdate += Update;
        }

        private void Update()
        {
            if (Time.realtimeSinceStartup - _lastUpdateTime >= UpdateTimeInSeconds)
            {
                _lastUpdateTime = Time.realtimeSinceStartup;
                OnTimeUpdate();
            }
        }

        protected abstract void OnTimeUpdate();
    }
}
