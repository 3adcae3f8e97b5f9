// Stand-ins for the game's own types that the mod calls, in the global namespace as the game
// has them, and for the host that makes the vanilla prefabs and loads a world.
using System.Collections.Generic;
using System.Linq;
using Jotunn.Managers;
using UnityEngine;

public class ObjectDB : MonoBehaviour
{
    public static ObjectDB instance;
    public List<GameObject> m_items = new List<GameObject>();
    public List<Recipe> m_recipes = new List<Recipe>();
    public GameObject GetItemPrefab(string name) => m_items.FirstOrDefault(i => i.name == name);
}

public class ZNetScene : MonoBehaviour
{
    public static ZNetScene instance;
    public List<GameObject> m_prefabs = new List<GameObject>();
    public GameObject GetPrefab(string name) => m_prefabs.FirstOrDefault(p => p.name == name);
}

public class ItemDrop : MonoBehaviour
{
    public static List<ItemDrop> s_instances = new List<ItemDrop>();
    public ItemData m_itemData = new ItemData();
    public static void DropItem(ItemData item, int amount, Vector3 position, Quaternion rotation)
    {
        ItemDrop drop = Instantiate(item.m_dropPrefab).GetComponent<ItemDrop>();
        drop.m_itemData.m_stack = amount;
        drop.transform.position = position;
        s_instances.Add(drop);
    }
    /// <summary>A copy gets its own item data, as Unity copies serialized fields.</summary>
    internal override Component CopyTo(GameObject owner)
    {
        ItemDrop copy = (ItemDrop)base.CopyTo(owner);
        copy.m_itemData = m_itemData.Copy();
        return copy;
    }

    public class ItemData
    {
        public SharedData m_shared = new SharedData();
        public GameObject m_dropPrefab;
        public int m_stack = 1;
        internal ItemData Copy()
        {
            ItemData copy = (ItemData)MemberwiseClone();
            copy.m_shared = (SharedData)m_shared.Copy();
            return copy;
        }

        public class SharedData
        {
            public string m_name, m_description;
            public int m_maxStackSize = 1;
            public float m_food, m_foodStamina, m_foodRegen, m_foodBurnTime;
            public Sprite[] m_icons;
            public StatusEffect m_consumeStatusEffect;
            internal object Copy() => MemberwiseClone();
        }
    }
}

public class Recipe : ScriptableObject
{
    public ItemDrop m_item;
    public int m_amount, m_minStationLevel;
    public CraftingStation m_craftingStation;
    public Piece.Requirement[] m_resources;
}

public class Piece : MonoBehaviour
{
    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount;
    }
}

public class StatusEffect : ScriptableObject
{
    public EffectList m_startEffects = new EffectList();
}

public class EffectList
{
    public EffectData[] m_effectPrefabs = new EffectData[0];
    public bool HasEffects() => m_effectPrefabs.Any(e => e.m_prefab);
    public class EffectData { public GameObject m_prefab; }
}

public class Player : MonoBehaviour
{
    public static Player m_localPlayer;
    /// <summary>Health that runs out ends in OnDeath, as in the game.</summary>
    public void SetHealth(float health) { if (health <= 0f) OnDeath(); }
    protected virtual void OnDeath() { }
}

public class CraftingStation : MonoBehaviour { }
public class ZNetView : MonoBehaviour { }
public class Floating : MonoBehaviour { }
public class ZSFX : MonoBehaviour { public AudioClip[] m_audioClips; }

public class Console : MonoBehaviour
{
    /// <summary>
    /// Made with new and on no game object, so its gameObject stays null, whereas Unity does not
    /// allow new for a MonoBehaviour and expects AddComponent.
    /// </summary>
    public static Console instance = new Console();
    public void Print(string text) => System.Console.WriteLine(text);
    public void TryRunCommand(string text) => CommandManager.Instance.Run(text);
}

public static class Host
{
    static readonly List<GameObject> vanilla = new List<GameObject>();

    /// <summary>Makes the vanilla prefabs as blank placeholders, then tells Jotunn that they can be cloned.</summary>
    public static void Start()
    {
        Texture2D blank = new Texture2D(2, 2, TextureFormat.RGBA32, false);
        foreach (string name in new[] { "RawMeat", "TurnipStew", "SerpentStew", "PiquantPie", "Carrot", "Mushroom", "Turnip", "Onion", "OatFlour", "Lingonberry", "Sap", "Pukeberries" }) {
            GameObject item = Add(name);
            item.AddComponent<MeshRenderer>().sharedMaterials = new[] { new Material { mainTexture = blank } };
            item.AddComponent<Floating>();
            item.AddComponent<ItemDrop>().m_itemData.m_shared.m_icons = new[] { Sprite.Create(blank, new Rect(0f, 0f, 2f, 2f), new Vector2(0.5f, 0.5f)) };
        }
        vanilla[^1].GetComponent<ItemDrop>().m_itemData.m_shared.m_consumeStatusEffect = new StatusEffect {
            m_startEffects = { m_effectPrefabs = new[] { new EffectList.EffectData { m_prefab = new GameObject("vfx_Puke") } } }
        };
        Add("piece_cauldron").AddComponent<CraftingStation>();
        Add("sfx_ghost_idle").AddComponent<ZNetView>();
        Child(Add("Flies")).AddComponent<ParticleSystem>();
        GameObject buzz = Child(Add("piece_beehive"));
        buzz.AddComponent<AudioSource>();
        buzz.AddComponent<ZSFX>().m_audioClips = new[] { new AudioClip { name = "Insect_FlySwarmLoop1" } };
        PrefabManager.Instance.VanillaPrefabsAvailable(vanilla);
    }

    /// <summary>Creates ObjectDB and ZNetScene with the vanilla prefabs, lets Jotunn add the mods' items, and spawns the player.</summary>
    public static void LoadWorld()
    {
        GameObject main = new GameObject("_GameMain");
        ObjectDB.instance = main.AddComponent<ObjectDB>();
        ZNetScene.instance = main.AddComponent<ZNetScene>();
        ObjectDB.instance.m_items.AddRange(vanilla.Where(p => p.GetComponent<ItemDrop>()));
        ZNetScene.instance.m_prefabs.AddRange(vanilla);
        ItemManager.Instance.AddToWorld();
        foreach (GameObject item in ObjectDB.instance.m_items) item.GetComponent<ItemDrop>().m_itemData.m_dropPrefab = item;
        ItemDrop.s_instances.Clear();
        Player.m_localPlayer = new GameObject("Player").AddComponent<Player>();
    }

    static GameObject Add(string name)
    {
        vanilla.Add(new GameObject(name));
        return vanilla[^1];
    }

    static GameObject Child(GameObject parent)
    {
        GameObject child = new GameObject("child");
        child.transform.SetParent(parent.transform);
        return child;
    }
}
