// Stand-in for BepInEx: the plugin base class and the attributes that name a plugin and what it needs.
using System;

namespace BepInEx
{
    public class BaseUnityPlugin : UnityEngine.MonoBehaviour { }

    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string guid, string name, string version) { }
    }

    public class BepInDependency : Attribute
    {
        public BepInDependency(string guid) { }
    }
}
