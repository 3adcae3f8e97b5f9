// Stand-in for the Jotunn modding library: its managers keep the prefabs, items, translations
// and console commands that mods register.
using System.Collections.Generic;
using UnityEngine;

namespace Jotunn.Managers
{
    public class PrefabManager
    {
        public static PrefabManager Instance { get; } = new PrefabManager();
        internal readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public GameObject GetPrefab(string name) => prefabs.TryGetValue(name, out GameObject prefab) ? prefab : null;
    }
}
