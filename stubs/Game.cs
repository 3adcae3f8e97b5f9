// Stand-ins for the game's own types that the mod calls, in the global namespace as the game
// has them: the item and prefab databases of a loaded world, items, recipes and effects.
using System.Collections.Generic;
using System.Linq;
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
    public ItemData m_itemData = new ItemData();

    public class ItemData
    {
        public SharedData m_shared = new SharedData();

        public class SharedData
        {
            public string m_name = "", m_description = "";
            public int m_maxStackSize = 1;
            public float m_food, m_foodStamina, m_foodRegen, m_foodBurnTime;
            public Sprite[] m_icons = new Sprite[0];
            public StatusEffect m_consumeStatusEffect;
        }
    }
}

public class Recipe : ScriptableObject
{
    public ItemDrop m_item;
    public int m_amount = 1;
    public CraftingStation m_craftingStation;
    public int m_minStationLevel = 1;
    public Piece.Requirement[] m_resources = new Piece.Requirement[0];
}

public class Piece : MonoBehaviour
{
    public class Requirement
    {
        public ItemDrop m_resItem;
        public int m_amount = 1;
    }
}

public class CraftingStation : MonoBehaviour { }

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

public class ZNetView : MonoBehaviour { }
public class ZSFX : MonoBehaviour { public AudioClip[] m_audioClips = new AudioClip[0]; }
public class Floating : MonoBehaviour { }
