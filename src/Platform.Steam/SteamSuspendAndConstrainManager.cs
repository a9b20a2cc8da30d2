/*
 * Implements the suspend-and-constrain interface with no behaviour: Register and Unregister ignore
 * the type, and none of the four events is raised here, so subscribers are never called.
 */
using System;
using System.Collections.Generic;
using PlatformTools.Core;

namespace PlatformTools.Platform.Steam
{
    public class SteamSuspendAndConstrainManager : ISuspendAndConstrainManager
    {
        public event Action<bool> OnConstrainedModeActivated;
        public event Action OnSuspendEvent;
        public event Action<List<Type>> OnSuspendForceQuit;
        public event Action OnResumeEvent;

        public void Register(Type suspenderType)
        {
        }
        
        public void Unregister(Type suspenderType)
        {
        }
    }
}
