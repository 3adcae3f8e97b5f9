// The host: loads the plugin as BepInEx does, makes the vanilla prefabs available, then hands
// each typed line to the game console; `world` loads a world, `die` kills the player and lists
// what lies in the world.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using UnityEngine;

GameObject manager = new GameObject("BepInEx_Manager");
foreach (Type plugin in Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "MeatCrimes.dll")).GetTypes().Where(t => t.IsDefined(typeof(BepInPlugin))))
    manager.AddComponent(plugin);
Host.Start();
for (string line; (line = System.Console.ReadLine()) != null;) {
    if (line == "world") Host.LoadWorld();
    else if (line == "die") {
        Player.m_localPlayer.SetHealth(0f);
        foreach (ItemDrop drop in ItemDrop.s_instances) System.Console.WriteLine($"{drop.m_itemData.m_stack} {drop.gameObject.name} at {drop.transform.position}");
    }
    else global::Console.instance.TryRunCommand(line);
}
