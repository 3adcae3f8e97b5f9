using MeatCrimes;
using UnityEngine;
using Xunit;

/// <summary>One class, so the tests share the game's static state one at a time.</summary>
public class MeatCrimesTests
{
    [Fact]
    public void MeatArtTintsCopiesAndLeavesTheOriginals()
    {
        Texture2D texture = Pixels(new Color(0.5f, 0.2f, 0f, 0.4f));
        Texture2D atlas = Pixels(new Color(0f, 0f, 0f), new Color(0f, 0f, 0f), new Color(0.5f, 0f, 0f), new Color(0.5f, 0f, 0f));
        Material material = new Material { name = "Skin", mainTexture = texture };
        GameObject prefab = new GameObject("Item"), child = new GameObject("Child");
        child.transform.SetParent(prefab.transform);
        MeshRenderer mesh = prefab.AddComponent<MeshRenderer>();
        SkinnedMeshRenderer skin = child.AddComponent<SkinnedMeshRenderer>();
        Renderer particles = child.AddComponent<Renderer>();
        mesh.sharedMaterials = skin.sharedMaterials = particles.sharedMaterials = new[] { material };
        Sprite icon = Sprite.Create(atlas, new Rect(2f, 0f, 2f, 1f), new Vector2(0.5f, 0.5f));
        Sprite[] icons = { icon };
        ItemDrop drop = prefab.AddComponent<ItemDrop>();
        drop.m_itemData.m_shared.m_icons = icons;

        MeatArt.Lighten(prefab);

        Texture2D copy = (Texture2D)mesh.sharedMaterials[0].mainTexture;
        Assert.Same(copy, skin.sharedMaterials[0].mainTexture);
        Assert.Equal(0.66f, copy.GetPixels()[0].r, 3);
        Assert.Equal(0.4f, copy.GetPixels()[0].a, 3);
        Assert.Same(material, particles.sharedMaterials[0]);
        Texture2D cut = drop.m_itemData.m_shared.m_icons[0].texture;
        Assert.Equal(2, cut.width);
        Assert.All(cut.GetPixels(), p => Assert.Equal(0.66f, p.r, 3));
        Assert.Same(texture, material.mainTexture);
        Assert.Equal(0.5f, texture.GetPixels()[0].r);
        Assert.Same(icon, icons[0]);
    }

    static Texture2D Pixels(params Color[] row)
    {
        Texture2D texture = new Texture2D(row.Length, 1, TextureFormat.RGBA32, false);
        texture.SetPixels(row);
        return texture;
    }
}
