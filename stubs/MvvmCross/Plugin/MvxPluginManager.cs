// Stand-in for MvvmCross.Plugin (MvvmCross 6.x): plugins are loaded once by type.
using System;
using System.Collections.Generic;

namespace MvvmCross.Plugin
{
    public interface IMvxPlugin
    {
        void Load();
    }

    public interface IMvxPluginManager
    {
        void EnsurePluginLoaded<TType>(bool forceLoad = false) where TType : IMvxPlugin;
        bool IsPluginLoaded<TType>() where TType : IMvxPlugin;
    }

    public class MvxPluginManager : IMvxPluginManager
    {
        readonly HashSet<Type> _loaded = new HashSet<Type>();

        public void EnsurePluginLoaded<TType>(bool forceLoad = false) where TType : IMvxPlugin
        {
            if (!forceLoad && IsPluginLoaded<TType>()) return;
            var plugin = (IMvxPlugin)Mvx.IoCProvider.IoCConstruct(typeof(TType));
            plugin.Load();
            _loaded.Add(typeof(TType));
        }

        public bool IsPluginLoaded<TType>() where TType : IMvxPlugin => _loaded.Contains(typeof(TType));
    }
}
