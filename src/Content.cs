/*
 * Holds the string identifiers for the meat item and its three dishes, each dish's recipe and food
 * values, and English text for the mod's localization keys. Dishes pairs each dish prefab with the
 * vanilla prefab named as its base and a list of Ingredient entries. Diagnostics checks the loaded
 * recipes against those Ingredient entries.
 */
using System.Collections.Generic;
#nullable disable

namespace MeatCrimes
{
    /// <summary>Stable identifiers and recipe data; kept separate from UI and runtime logic.</summary>
    internal static class Content
    {
        internal const string Meat = "MYM_Meat";
        internal const string Peas = "MYM_RestInPeas";
        internal const string Potluck = "MYM_CommunityPotluck";
        internal const string Supper = "MYM_LastSupper";
        /// <summary>
        /// The English keys below omit the leading "$" that this token and the dish Name and
        /// Description tokens carry.
        /// </summary>
        internal const string MeatToken = "$mym_meat";
        internal const int DeathYield = 2;

        /// <summary>
        /// Only the three dish identifiers match, so Meat itself, null or any other prefab name
        /// gives false.
        /// </summary>
        internal static bool IsDish(string prefab) => prefab == Peas || prefab == Potluck || prefab == Supper;

        /// <summary>
        /// Arguments are, in order: prefab, base prefab, name token, description token, yield,
        /// station level, health, stamina, regen, then ingredients. For example, Rest in Peas
        /// yields 1 at station level 1 from 1 Meat, 2 Carrot and 1 Mushroom. The Last Supper's
        /// initializer runs after its constructor and raises Duration to 2400, while the other two
        /// keep the 1800 default.
        /// </summary>
        internal static readonly Dish[] Dishes =
        {
            new Dish(Peas, "TurnipStew", "$mym_peas", "$mym_peas_desc", 1, 1, 75f, 28f, 3f, new Ingredient(Meat, 1), new Ingredient("Carrot", 2), new Ingredient("Mushroom", 1)),
            new Dish(Potluck, "SerpentStew", "$mym_potluck", "$mym_potluck_desc", 2, 3, 90f, 90f, 5f, new Ingredient(Meat, 2), new Ingredient("RawMeat", 2), new Ingredient("Turnip", 2), new Ingredient("Onion", 2)),
            new Dish(Supper, "PiquantPie", "$mym_supper", "$mym_supper_desc", 2, 3, 120f, 120f, 8f, new Ingredient(Meat, 4), new Ingredient("OatFlour", 2), new Ingredient("Lingonberry", 2),
                new Ingredient("Sap", 2)) { Duration = 2400f }
        };

        /// <summary>
        /// Besides dish and item text, this holds message keys with no matching Dish entry.
        /// </summary>
        internal static readonly Dictionary<string, string> English = new Dictionary<string, string>
        {
            ["mym_meat"] = "Meat",
            ["mym_meat_desc"] = "Once, you knew this by another name.",
            ["mym_peas"] = "Rest in Peas",
            ["mym_peas_desc"] = "You saved them a place. Close to the fire.",
            ["mym_potluck"] = "Community Potluck",
            ["mym_potluck_desc"] = "There is enough of everyone to go around.",
            ["mym_regret"] = "Brief Regret",
            ["mym_regret_message"] = "Your hunger has quieted. So has something human within you.",
            ["mym_voice_message"] = "You hear a familiar voice.",
            ["mym_supper"] = "The Last Supper",
            ["mym_supper_desc"] = "No one left the table. Nothing remained upon it.",
            ["mym_flies_message"] = "Something has mistaken you for what you ate."
        };
    }

    internal sealed class Dish
    {
        internal readonly string Prefab, BasePrefab, Name, Description;
        internal readonly int Yield, StationLevel;
        internal readonly float Health, Stamina, Regen;
        internal readonly Ingredient[] Ingredients;
        /// <summary>
        /// Duration is the only writable field, which lets an object initializer override it per
        /// dish.
        /// </summary>
        internal float Duration = 1800f;
        internal Dish(string prefab, string basePrefab, string name, string description, int yield, int stationLevel, float health, float stamina, float regen, params Ingredient[] ingredients)
        {
            Prefab = prefab;
            BasePrefab = basePrefab;
            Name = name;
            Description = description;
            Yield = yield;
            StationLevel = stationLevel;
            Health = health;
            Stamina = stamina;
            Regen = regen;
            Ingredients = ingredients;
        }
    }

    internal readonly struct Ingredient
    {
        internal readonly string Prefab;
        internal readonly int Amount;
        internal Ingredient(string prefab, int amount) { Prefab = prefab; Amount = amount; }
    }
}
