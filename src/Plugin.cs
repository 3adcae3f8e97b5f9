/*
 * Registers an English translation, a console command and Harmony patches when loaded, and waits
 * for the vanilla prefabs before creating items. It then adds Meat and each dish from Content,
 * setting each dish's food stats on the item's shared data after registration. The death patch
 * drops Meat where a player dies, before the game's own death handling runs.
 */
using BepInEx;
using HarmonyLib;
using Jotunn.Configs;
using Jotunn.Entities;
using Jotunn.Managers;
using UnityEngine;
#nullable disable

namespace MeatCrimes
{
    /// <summary>The start that BepInEx loads: registers the texts, items, recipes, console command and patches.</summary>
    [BepInPlugin(Guid, "Meat Crimes", "0.1.6")]
    [BepInDependency(Jotunn.Main.ModGuid)]
    public class Plugin : BaseUnityPlugin
    {
        internal const string Guid = "mym.meatcrimes";

        void Awake()
        {
            LocalizationManager.Instance.GetLocalization().AddTranslation("English", Content.English);
            // Items are built on vanilla base prefabs, so they are created in this handler rather
            // than in Awake.
            PrefabManager.OnVanillaPrefabsAvailable += AddItems;
            CommandManager.Instance.AddConsoleCommand(new CheckCommand());
            new Harmony(Guid).PatchAll();
        }

        /// <summary>The event fires at every main menu start; the items are added the first time.</summary>
        static void AddItems()
        {
            PrefabManager.OnVanillaPrefabsAvailable -= AddItems;
            // Meat has no recipe; it comes from fallen players.
            AddItem(Content.Meat, "RawMeat", new ItemConfig { Name = Content.MeatToken, Description = "$mym_meat_desc" });
            foreach (Dish dish in Content.Dishes) {
                ItemConfig config = new ItemConfig { Name = dish.Name, Description = dish.Description, CraftingStation = CraftingStations.Cauldron, MinStationLevel = dish.StationLevel, Amount = dish.Yield };
                // Each ingredient becomes its own cauldron requirement with its amount.
                foreach (Ingredient ingredient in dish.Ingredients) config.AddRequirement(ingredient.Prefab, ingredient.Amount);
                // The returned shared data belongs to the registered item, so the food values set
                // below apply to it.
                ItemDrop.ItemData.SharedData s = AddItem(dish.Prefab, dish.BasePrefab, config);
                s.m_food = dish.Health;
                s.m_foodStamina = dish.Stamina;
                s.m_foodRegen = dish.Regen;
                s.m_foodBurnTime = dish.Duration;
            }
        }

        static ItemDrop.ItemData.SharedData AddItem(string prefab, string basePrefab, ItemConfig config)
        {
            CustomItem item = new CustomItem(prefab, basePrefab, config);
            // Dishes get darkened art and anything else, here only Meat, gets lightened art,
            // chosen by Content.IsDish on the prefab name.
            if (Content.IsDish(prefab)) MeatArt.Darken(item.ItemPrefab); else MeatArt.Lighten(item.ItemPrefab);
            ItemManager.Instance.AddItem(item);
            return item.ItemDrop.m_itemData.m_shared;
        }
    }

    /// <summary>Prints each line of the diagnostics to the game console.</summary>
    internal class CheckCommand : ConsoleCommand
    {
        public override string Name => "meatcrimes_check";
        public override string Help => "Meat Crimes diagnostics";
        public override void Run(string[] args)
        {
            // The args are ignored, and each diagnostics line is printed on its own.
            foreach (string line in Diagnostics.Run()) Console.instance.Print(line);
        }
    }

    /// <summary>A fallen player leaves Content.DeathYield Meat where they fell.</summary>
    [HarmonyPatch(typeof(Player), "OnDeath")]
    internal static class DeathPatch
    {
        /// <summary>
        /// Being a prefix, this runs before OnDeath. The Meat item is looked up in ObjectDB, so it
        /// must already have been registered.
        /// </summary>
        static void Prefix(Player __instance) =>
            ItemDrop.DropItem(ObjectDB.instance.GetItemPrefab(Content.Meat).GetComponent<ItemDrop>().m_itemData, Content.DeathYield, __instance.transform.position, Quaternion.identity);
    }
}
