// The host's part: loads the plugin as BepInEx does, makes the vanilla prefabs available, then
// hands each line typed on standard input to the game console; the word `world` loads a world.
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
    else global::Console.instance.TryRunCommand(line);
}
