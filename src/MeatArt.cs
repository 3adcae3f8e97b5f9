/*
 * Replaces an item prefab's renderer materials and inventory icons with copies whose colours are
 * blended toward a fixed tint. Lighten blends 32% toward a light tint and Darken blends 25% toward
 * a dark one. Tint copies each material and sends each distinct main texture through ReadAndTint
 * once. ReadAndTint also handles each icon sprite's region of its atlas. The new arrays are
 * assigned back at the end, so the source materials, textures and sprites are not edited.
 */
using System.Collections.Generic;
using UnityEngine;
#nullable disable

namespace MeatCrimes
{
    /// <summary>Gives an item prefab tinted copies of its materials, textures and icons.</summary>
    internal static class MeatArt
    {
        /// <summary>
        /// Example: a black pixel under Lighten becomes 0.32 of the tint, about (0.32, 0.25, 0.25),
        /// with its alpha kept.
        /// </summary>
        internal static void Lighten(GameObject prefab) => Tint(prefab, new Color(1f, 0.79f, 0.77f), 0.32f);
        internal static void Darken(GameObject prefab) => Tint(prefab, new Color(0.16f, 0.06f, 0.04f), 0.25f);
        static void Tint(GameObject prefab, Color tint, float strength)
        {
            Dictionary<Texture, Texture2D> tinted = new Dictionary<Texture, Texture2D>();
            foreach (Renderer renderer in prefab.GetComponentsInChildren<Renderer>(true)) {
                // Other renderers, such as particle renderers, keep their materials.
                if (renderer is not MeshRenderer && renderer is not SkinnedMeshRenderer) continue;
                // Unity's sharedMaterials getter returns a new array, so edits only take effect
                // once it is assigned back below.
                Material[] materials = renderer.sharedMaterials;
                for (int i = 0; i < materials.Length; ++i) {
                    if (!materials[i]) continue;
                    Material material = new Material(materials[i]) { name = "MYM_Pale_" + materials[i].name };
                    Texture texture = material.mainTexture;
                    if (texture) {
                        // The cache means a texture shared by several materials or renderers is
                        // read once, and all of them get the same tinted copy.
                        if (!tinted.TryGetValue(texture, out Texture2D copy)) { copy = ReadAndTint(texture, new Rect(0f, 0f, texture.width, texture.height), tint, strength); tinted[texture] = copy; }
                        material.mainTexture = copy;
                    }
                    materials[i] = material;
                }
                renderer.sharedMaterials = materials;
            }
            // The prefab must carry an ItemDrop for its icons to be replaced.
            ItemDrop.ItemData.SharedData s = prefab.GetComponent<ItemDrop>().m_itemData.m_shared;
            // Cloning keeps the original icon array unchanged until the new array is assigned.
            Sprite[] icons = (Sprite[])s.m_icons.Clone();
            for (int i = 0; i < icons.Length; ++i) {
                Sprite sprite = icons[i];
                if (!sprite) continue;
                Texture2D copy = ReadAndTint(sprite.texture, sprite.textureRect, tint, strength);
                // The new sprite spans the whole copy with a centred pivot, because the copy holds
                // only the sprite's own rectangle.
                icons[i] = Sprite.Create(copy, new Rect(0f, 0f, copy.width, copy.height), new Vector2(0.5f, 0.5f));
                icons[i].name = "MYM_" + prefab.name + "_Icon";
            }
            s.m_icons = icons;
        }

        /// <summary>Reads the given rectangle of a texture, including sprites packed in an atlas, and blends it toward the tint.</summary>
        static Texture2D ReadAndTint(Texture source, Rect rect, Color tint, float strength)
        {
            RenderTexture previous = RenderTexture.active;
            // Blitting into a temporary render target lets pixels be read even from textures the
            // CPU cannot read directly. Its full source size keeps atlas rectangles in the same
            // coordinates.
            RenderTexture target = RenderTexture.GetTemporary(source.width, source.height, 0, RenderTextureFormat.ARGB32);
            try {
                Graphics.Blit(source, target);
                RenderTexture.active = target;
                Texture2D result = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGBA32, false);
                // ReadPixels reads from the active render texture, which is why target is made
                // active first.
                result.ReadPixels(rect, 0, 0);
                Color[] pixels = result.GetPixels();
                for (int i = 0; i < pixels.Length; ++i) {
                    Color pixel = pixels[i];
                    // Alpha is restored after the blend so transparent areas stay transparent.
                    Color adjusted = Color.Lerp(pixel, tint, strength);
                    adjusted.a = pixel.a;
                    pixels[i] = adjusted;
                }
                result.SetPixels(pixels);
                // Apply uploads the changed pixels for rendering.
                result.Apply();
                result.name = "MYM_PaleMeat_" + source.name;
                result.wrapMode = source.wrapMode;
                result.filterMode = source.filterMode;
                return result;
            } finally {
                RenderTexture.active = previous;
                RenderTexture.ReleaseTemporary(target);
            }
        }
    }
}
