/*
 * A behaviour that raises OnFrameUpdate on each Update, giving plain classes a per-frame tick.
 */
using System;

namespace PlatformTools.Common
{
    public class FrameUpdater : SingletonMonoBehaviour<FrameUpdater>
    {
        public event Action OnFrameUpdate;

        protected void Update()
        {
            if (OnFrameUpdate != null)
            {
                OnFrameUpdate();
            }
        }
    }
}
