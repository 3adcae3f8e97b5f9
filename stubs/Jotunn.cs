// Stand-in for the Jotunn modding library: its managers keep what mods register.
using System;
using System.Collections.Generic;
using System.Linq;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;

namespace Jotunn
{
    public class Main { public const string ModGuid = "com.jotunn.jotunn"; }
}

namespace Jotunn.Managers
{
    public class PrefabManager
    {
        public static PrefabManager Instance { get; } = new PrefabManager();
        public static event Action OnVanillaPrefabsAvailable;
        internal readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public GameObject GetPrefab(string name) => prefabs.GetValueOrDefault(name);
        internal void VanillaPrefabsAvailable(List<GameObject> vanilla)
        {
            vanilla.ForEach(prefab => prefabs[prefab.name] = prefab);
            OnVanillaPrefabsAvailable?.Invoke();
        }
    }

    public class ItemManager
    {
        public static ItemManager Instance { get; } = new ItemManager();
        readonly List<CustomItem> items = new List<CustomItem>();
        public bool AddItem(CustomItem item)
        {
            items.Add(item);
            // Always returns true, and a name already held is added again, whereas Jotunn turns
            // down an item it already has and returns false.
            PrefabManager.Instance.prefabs[item.ItemPrefab.name] = item.ItemPrefab;
            return true;
        }

        /// <summary>Puts the items into a loaded world, then makes each recipe from the station and ingredients found there by name.</summary>
        internal void AddToWorld()
        {
            ObjectDB db = ObjectDB.instance;
            db.m_items.AddRange(items.Select(i => i.ItemPrefab));
            ZNetScene.instance.m_prefabs.AddRange(items.Select(i => i.ItemPrefab));
            foreach (CustomItem item in items.Where(i => i.config.requirements.Count > 0))
                db.m_recipes.Add(new Recipe {
                    m_item = item.ItemDrop, m_amount = item.config.Amount, m_minStationLevel = item.config.MinStationLevel,
                    m_craftingStation = ZNetScene.instance.GetPrefab(item.config.CraftingStation).GetComponent<CraftingStation>(),
                    m_resources = item.config.requirements.Select(r => new Piece.Requirement { m_resItem = db.GetItemPrefab(r.Item).GetComponent<ItemDrop>(), m_amount = r.Amount }).ToArray()
                });
        }
    }

    public class LocalizationManager
    {
        public static LocalizationManager Instance { get; } = new LocalizationManager();
        readonly CustomLocalization localization = new CustomLocalization();
        public CustomLocalization GetLocalization() => localization;
        /// <summary>The English text of a token such as "$mym_meat", else the word itself.</summary>
        public string TryTranslate(string word) => localization.texts.GetValueOrDefault(("English", word.TrimStart('$')), word);
    }

    public class CommandManager
    {
        public static CommandManager Instance { get; } = new CommandManager();
        readonly Dictionary<string, ConsoleCommand> commands = new Dictionary<string, ConsoleCommand>();
        public void AddConsoleCommand(ConsoleCommand command) => commands[command.Name] = command;
        /// <summary>Hands a typed line to the command of its first word, the other words as args.</summary>
        internal void Run(string line)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0 && commands.TryGetValue(words[0], out ConsoleCommand command)) command.Run(words[1..]);
        }
    }
}

namespace Jotunn.Entities
{
    public abstract class ConsoleCommand
    {
        public abstract string Name { get; }
        public abstract string Help { get; }
        public abstract void Run(string[] args);
    }

    public class CustomLocalization
    {
        internal readonly Dictionary<(string, string), string> texts = new Dictionary<(string, string), string>();
        public void AddTranslation(string language, Dictionary<string, string> tokens)
        {
            foreach (KeyValuePair<string, string> token in tokens) texts[(language, token.Key)] = token.Value;
        }
    }

    public class CustomItem
    {
        public GameObject ItemPrefab { get; }
        public ItemDrop ItemDrop { get; }
        internal readonly ItemConfig config;
        /// <summary>Clones the base prefab under the new name and gives it the config's texts.</summary>
        public CustomItem(string name, string basePrefabName, ItemConfig itemConfig)
        {
            ItemPrefab = UnityEngine.Object.Instantiate(PrefabManager.Instance.GetPrefab(basePrefabName));
            ItemPrefab.name = name;
            ItemDrop = ItemPrefab.GetComponent<ItemDrop>();
            ItemDrop.m_itemData.m_shared.m_name = itemConfig.Name;
            ItemDrop.m_itemData.m_shared.m_description = itemConfig.Description;
            config = itemConfig;
        }
    }
}

namespace Jotunn.Configs
{
    public class ItemConfig
    {
        public string Name, Description, CraftingStation;
        public int MinStationLevel, Amount;
        internal readonly List<(string Item, int Amount)> requirements = new List<(string, int)>();
        public void AddRequirement(string item, int amount) => requirements.Add((item, amount));
    }

    public static class CraftingStations { public const string Cauldron = "piece_cauldron"; }
}
