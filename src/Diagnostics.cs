/*
 * Builds a list of report lines that checks the mod's items, recipes and the vanilla assets it
 * borrows, and changes nothing. Run is an iterator, so each check runs only as the caller reads
 * the next line. It checks items first, then the recipes from Content.Dishes, then the vomiting,
 * ghost sound, flies and beehive assets. It stops after the opening lines if no world databases
 * are loaded.
 */
using System.Collections.Generic;
using System.Linq;
using Jotunn.Managers;
using UnityEngine;
#nullable disable

namespace MeatCrimes
{
    /// <summary>Read-only verification for local development and release checks.</summary>
    internal static class Diagnostics
    {
        internal static IEnumerable<string> Run()
        {
            yield return "Meat Crimes 0.1.6 diagnostics (read-only)";
            yield return "Rest in Peas effect: 6s (vanilla main stream starts at ~2s). Messages: screen center.";
            // Unity's overloaded bool treats missing or destroyed objects as false, so this tests
            // for an entered world.
            if (!ObjectDB.instance || !ZNetScene.instance) {
                yield return "Enter a world before running meatcrimes_check.";
                yield break;
            }
            // An id without an ItemDrop yields one FAIL line and skips its other checks. Otherwise
            // it reports the network prefab, food values and icon, plus a Floating check for Meat
            // only.
            foreach (string id in new[] { Content.Meat, Content.Peas, Content.Potluck, Content.Supper }) {
                GameObject prefab = ObjectDB.instance.GetItemPrefab(id);
                ItemDrop drop = prefab ? prefab.GetComponent<ItemDrop>() : null;
                if (!drop) {
                    yield return "FAIL: missing item " + id;
                    continue;
                }
                ItemDrop.ItemData.SharedData s = drop.m_itemData.m_shared;
                yield return (ZNetScene.instance.GetPrefab(id) ? "PASS" : "FAIL") + ": network prefab " + id;
                yield return $"{id}: {s.m_food} HP / {s.m_foodStamina} stamina / {s.m_foodRegen} HP per tick / {s.m_foodBurnTime}s; stack {s.m_maxStackSize}";
                // Only the first icon is checked.
                yield return (s.m_icons != null && s.m_icons.Length > 0 && s.m_icons[0] ? "PASS" : "FAIL") + ": " + id + " inventory icon";
                if (id == Content.Meat) yield return (prefab.GetComponent<Floating>() ? "PASS" : "FAIL") + ": Meat floating component";
            }
            foreach (Dish dish in Content.Dishes) {
                // The first recipe whose output item has the dish's name is used. If none matches,
                // recipe is null and the check fails.
                Recipe recipe = ObjectDB.instance.m_recipes.FirstOrDefault(r => r.m_item && r.m_item.gameObject.name == dish.Prefab);
                // Passing needs a crafting station, the exact station level and yield, the same
                // number of resources, and a resource with the same name and amount for each
                // ingredient. For Community Potluck that means level 3, yield 2 and four
                // resources, such as 2 Meat.
                bool ok = recipe && recipe.m_craftingStation && recipe.m_minStationLevel == dish.StationLevel && recipe.m_amount == dish.Yield &&
                    recipe.m_resources.Length == dish.Ingredients.Length && dish.Ingredients.All(i => recipe.m_resources.Any(r => r.m_resItem && r.m_resItem.gameObject.name == i.Prefab && r.m_amount == i.Amount));
                yield return (ok ? "PASS" : "FAIL") + ": recipe " + dish.Prefab;
            }
            GameObject berries = ObjectDB.instance.GetItemPrefab("Pukeberries");
            StatusEffect vanillaVomit = berries ? berries.GetComponent<ItemDrop>().m_itemData.m_shared.m_consumeStatusEffect : null;
            yield return (vanillaVomit && vanillaVomit.m_startEffects.HasEffects() ? "PASS" : "FAIL") + ": vanilla vomiting effects";
            GameObject ghost = PrefabManager.Instance.GetPrefab("sfx_ghost_idle");
            yield return (ghost && ghost.GetComponent<ZNetView>() ? "PASS" : "FAIL") + ": networked ghost sound";
            GameObject flies = PrefabManager.Instance.GetPrefab("Flies");
            ParticleSystem particles = flies ? flies.GetComponentInChildren<ParticleSystem>(true) : null;
            // The test passes only when the flies prefab has a particle system and neither it nor
            // its children carry a ZNetView, so the effect stays local.
            yield return $"{(particles && !particles.GetComponentInChildren<ZNetView>(true) ? "PASS" : "FAIL")}: local flies particles (6s)";
            GameObject beehive = PrefabManager.Instance.GetPrefab("piece_beehive");
            // The test passes if any ZSFX, inactive ones included, has an AudioSource and lists
            // the named swarm loop clip.
            bool buzz = beehive && beehive.GetComponentsInChildren<ZSFX>(true).Any(sfx => sfx.GetComponent<AudioSource>() && sfx.m_audioClips != null &&
                sfx.m_audioClips.Any(clip => clip && clip.name == "Insect_FlySwarmLoop1"));
            yield return (buzz ? "PASS" : "FAIL") + ": beehive fly buzzing clip and audio source";
            yield return "Next: death, recipe discovery, eating, water and multiplayer checks in TESTING.md.";
            yield return "Cosmetic previews: meatcrimes_puke / meatcrimes_ghost / meatcrimes_flies. None change food buffs.";
        }
    }
}
