/*
 * Drives the plugin through the stubbed game and checks what it prints or spawns. The static
 * constructor loads the plugin and the vanilla prefabs once for all tests. Tests that need a world
 * call Host.LoadWorld first, which replaces ObjectDB, ZNetScene and the local player and clears
 * ItemDrop.s_instances, so none depends on what another left. Check runs the meatcrimes_check
 * command and returns its printed text by pointing System.Console at a string writer.
 */
using System.IO;
using System.Linq;
using Jotunn.Managers;
using MeatCrimes;
using UnityEngine;
using Xunit;

/// <summary>One class: the tests share one loaded plugin and the game's static state.</summary>
public class MeatCrimesTests
{
    /// <summary>
    /// Runs once before any test, so Host.Start is not repeated; a second call would append every
    /// placeholder to the static vanilla list again.
    /// </summary>
    static MeatCrimesTests()
    {
        new GameObject("BepInEx_Manager").AddComponent<Plugin>();
        Host.Start();
    }

    [Fact]
    public void CheckPassesEverythingInALoadedWorld()
    {
        Host.LoadWorld();
        string output = Check();
        Assert.DoesNotContain("FAIL", output);
        // Counts PASS lines by splitting: n occurrences give n + 1 pieces, so 16 passes leave 17.
        Assert.Equal(16, output.Split("PASS").Length - 1);
        foreach (Dish dish in Content.Dishes)
            Assert.Contains($"{dish.Prefab}: {dish.Health} HP / {dish.Stamina} stamina / {dish.Regen} HP per tick / {dish.Duration}s", output);
        Assert.Equal("Meat", LocalizationManager.Instance.TryTranslate(Content.MeatToken));
    }

    [Fact]
    public void CheckStopsBeforeAWorld()
    {
        // With no ObjectDB, the command must stop at its world check. Every test that needs a
        // world reloads one first, so leaving this null harms none of them.
        ObjectDB.instance = null;
        Assert.EndsWith("screen center.\nEnter a world before running meatcrimes_check.\n", Check());
    }

    [Fact]
    public void CheckFailsWhatDiffersFromContent()
    {
        Host.LoadWorld();
        ObjectDB db = ObjectDB.instance;
        // Changes the Peas yield and the first Potluck ingredient and removes the Supper item
        // while its recipe stays, so Supper's recipe still passes but its item is reported
        // missing.
        db.m_recipes.First(r => r.m_item.gameObject.name == Content.Peas).m_amount = 2;
        db.m_recipes.First(r => r.m_item.gameObject.name == Content.Potluck).m_resources[0].m_amount = 9;
        db.m_items.Remove(db.GetItemPrefab(Content.Supper));
        string output = Check();
        Assert.Contains("FAIL: recipe " + Content.Peas, output);
        Assert.Contains("FAIL: recipe " + Content.Potluck, output);
        Assert.Contains("PASS: recipe " + Content.Supper, output);
        Assert.Contains("FAIL: missing item " + Content.Supper, output);
    }

    [Fact]
    public void AFallenPlayerLeavesDeathYieldMeat()
    {
        Host.LoadWorld();
        // Equals on the stub Vector3 is the struct's default field-by-field comparison, so only
        // drops at exactly this spot count, summed whether the meat lands as one stack or several.
        Vector3 fell = Player.m_localPlayer.transform.position = new Vector3(1f, 2f, 3f);
        Player.m_localPlayer.SetHealth(0f);
        Assert.Equal(Content.DeathYield, ItemDrop.s_instances.Where(d => d.gameObject.name == Content.Meat && d.transform.position.Equals(fell)).Sum(d => d.m_itemData.m_stack));
    }

    [Fact]
    public void MeatArtTintsCopiesAndLeavesTheOriginals()
    {
        // The icon rect below starts at x = 1 and picks the atlas's second pixel, whose red of 0.5
        // matches the material texture, so both tinted copies expect a red of 0.66.
        Texture2D texture = Pixels(new Color(0.5f, 0.2f, 0f, 0.4f)), atlas = Pixels(new Color(0f, 0f, 0f), new Color(0.5f, 0f, 0f));
        Material material = new Material { mainTexture = texture };
        GameObject prefab = new GameObject("Item"), child = new GameObject("Child");
        child.transform.SetParent(prefab.transform);
        Renderer mesh = prefab.AddComponent<MeshRenderer>(), skin = child.AddComponent<SkinnedMeshRenderer>(), particles = child.AddComponent<Renderer>();
        mesh.sharedMaterials = skin.sharedMaterials = particles.sharedMaterials = new[] { material };
        Sprite[] icons = { Sprite.Create(atlas, new Rect(1f, 0f, 1f, 1f), new Vector2(0.5f, 0.5f)) };
        ItemDrop.ItemData.SharedData s = prefab.AddComponent<ItemDrop>().m_itemData.m_shared;
        s.m_icons = icons;

        MeatArt.Lighten(prefab);

        Texture2D copy = (Texture2D)mesh.sharedMaterials[0].mainTexture;
        Assert.Same(copy, skin.sharedMaterials[0].mainTexture);
        Assert.Equal(0.66f, copy.GetPixels()[0].r, 3);
        Assert.Equal(0.4f, copy.GetPixels()[0].a, 3);
        Assert.Same(material, particles.sharedMaterials[0]);
        // Single requires the tinted icon texture to hold only the one pixel of the sprite's rect.
        Assert.Equal(0.66f, Assert.Single(s.m_icons[0].texture.GetPixels()).r, 3);
        Assert.Same(texture, material.mainTexture);
        Assert.Equal(0.5f, texture.GetPixels()[0].r);
        Assert.Same(atlas, icons[0].texture);
    }

    static Texture2D Pixels(params Color[] row)
    {
        Texture2D texture = new Texture2D(row.Length, 1, TextureFormat.RGBA32, false);
        texture.SetPixels(row);
        return texture;
    }

    static string Check()
    {
        StringWriter output = new StringWriter();
        System.Console.SetOut(output);
        global::Console.instance.TryRunCommand("meatcrimes_check");
        return output.ToString();
    }
}
