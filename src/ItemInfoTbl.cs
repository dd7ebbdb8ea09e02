using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The items the player can hold.
/// </summary>
public class ItemInfoTbl : ScriptableObject
{
    [System.Serializable]
    public class ItemInfo
    {
        public int Id;
    }

    [System.Serializable]
    public class ItemInfoExtend
    {
        public ItemInfo[] m_Items;

        // アイテムIDからアイテム
        public Dictionary<int, ItemInfo> GetTable()
        {
            var table = new Dictionary<int, ItemInfo>();
            foreach (ItemInfo item in m_Items)
            {
                table[item.Id] = item;
            }
            return table;
        }
    }

    public ItemInfoExtend m_ItemInfoExtend;
}
