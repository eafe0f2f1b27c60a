// Stand-in for the NGUI user-interface package: the widgets and the inventory-example classes that
// the game's scripts call, written from those calls. Nothing is drawn; widgets hold their state,
// and the host hands a click to a button as NGUI does, with SendMessage("OnClick").
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text;
}

public class UISprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
    public string spriteName;
}

public class UISlicedSprite : UISprite { }

public class UIButton : MonoBehaviour
{
    public Color hover, pressed;
}

public static class NGUITools
{
    /// <summary>Both bounds inclusive.</summary>
    public static int RandomRange(int min, int max) => Random.Range(min, max + 1);
}

public class InvBaseItem
{
    public enum Slot { None, Weapon, Head }

    public string name;
    public Slot slot;
    public int minItemLevel = 1, maxItemLevel = 1;
}

public class InvGameItem
{
    public enum Quality { Junk, Poor, Worn, Plain, Common, Good, Fine, Superior, Rare, Epic, Mythic, Legendary }

    public InvBaseItem baseItem;
    public Quality quality;
    public int itemLevel;

    public InvGameItem(int id, InvBaseItem baseItem) { this.baseItem = baseItem; }
}

/// <summary>The item databases; an item's ID is its index in the first one.</summary>
public class InvDatabase
{
    public static List<InvDatabase> list = new List<InvDatabase>();
    public List<InvBaseItem> items = new List<InvBaseItem>();

    public static InvBaseItem FindByID(int id) => list.Count > 0 && id >= 0 && id < list[0].items.Count ? list[0].items[id] : null;
}

/// <summary>One item per slot.</summary>
public class InvEquipment : MonoBehaviour
{
    readonly Dictionary<InvBaseItem.Slot, InvGameItem> _items = new Dictionary<InvBaseItem.Slot, InvGameItem>();

    public void Equip(InvGameItem item) => Replace(item.baseItem.slot, item);

    /// <summary>Puts the item in the slot and gives back the one it displaced.</summary>
    public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
    {
        InvGameItem previous = GetItem(slot);
        _items[slot] = item;
        return previous;
    }

    public InvGameItem GetItem(InvBaseItem.Slot slot) => _items.TryGetValue(slot, out var item) ? item : null;
}

/// <summary>A slot that a click swaps with the item the cursor carries.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
    public static InvGameItem carriedItem;

    protected abstract InvGameItem observedItem { get; }
    protected abstract InvGameItem Replace(InvGameItem item);

    void OnClick() => carriedItem = Replace(carriedItem);
}
