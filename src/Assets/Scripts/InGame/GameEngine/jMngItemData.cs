/*
 * Loads the item table from the "item_data" asset bundle into m_Data keyed by item code, and also
 * indexes every WEAPON-type item in m_WeaponData. Both dictionaries hold the same record objects,
 * so a change made through one lookup shows in the other. Get and GetWeapon return null for
 * unknown codes, and GetWeaponList turns the weapon records into ItemData values. XMLload must
 * finish, marked by IsDone, before any lookup returns data.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using UnityEngine;

public class jMngItemData
{

    public Dictionary<int, ItemFullData> m_Data = new Dictionary<int, ItemFullData>();
    public Dictionary<int, ItemFullData> m_WeaponData = new Dictionary<int, ItemFullData>();

    public bool IsDone = false;

    public jMngItemData()
    {

    }

    public ItemFullData Get(int itemCode)
    {
        if (!m_Data.ContainsKey(itemCode))
        {
            return null;
        }
        return m_Data[itemCode];
    }

    public ItemFullData GetWeapon(int itemCode)
    {
        if (!m_WeaponData.ContainsKey(itemCode))
        {
            return null;
        }
        return m_WeaponData[itemCode];
    }

    /// <summary>
    /// Builds one new ItemData per weapon with its name, explanation, icon, price, grade, type and
    /// attribute list, but not its code. The order follows dictionary enumeration, and the list is
    /// empty before loading.
    /// </summary>
    public List<ItemData> GetWeaponList()
    {
        List<ItemData> tItems = new List<ItemData>();

        foreach (KeyValuePair<int, ItemFullData> keyValue in m_WeaponData)
        {
            ItemData item = new ItemData();

            item.Name = keyValue.Value.Name;
            item.Explanation = keyValue.Value.Explanation;
            item.Icon = keyValue.Value.Icon;
            item.Price = keyValue.Value.Price;
            item.Grade = keyValue.Value.Grade;
            item.Type = keyValue.Value.Type;
            item.Attrlist = keyValue.Value.ItemAttrlist.Attrlist;
            tItems.Add(item);
        }
        return tItems;
    }


    public void XMLload()
    {
        TextAsset textAsset = new TextAsset();

        textAsset = jAssetBundleMng.LoadedAssetBundles["item_data"].LoadAsset<TextAsset>("ItemTable");

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        xmlDoc.LoadXml(textAsset.text);


        XmlNodeList nodes = xmlDoc.SelectNodes("ItemList/ItemData");

        foreach (XmlNode node in nodes)
        {
            ItemFullData tData = new ItemFullData();

            tData.Code = int.Parse(node.SelectSingleNode("ItemCode").InnerText);
            tData.Name = node.SelectSingleNode("ItemName").InnerText;
            tData.Explanation = node.SelectSingleNode("Explanation").InnerText;
            tData.Icon = node.SelectSingleNode("Icon").InnerText;
            tData.Price = int.Parse(node.SelectSingleNode("ItemPrice").InnerText);
            // Enum.Parse is case-sensitive here and throws on a name not defined in ITEM_GRADE or
            // ITEM_TYPE, which stops the load with IsDone still false.
            tData.Grade = (ITEM_GRADE)System.Enum.Parse(typeof(ITEM_GRADE), node.SelectSingleNode("ItemGrade").InnerText);
            tData.Type = (ITEM_TYPE)System.Enum.Parse(typeof(ITEM_TYPE), node.SelectSingleNode("ItemType").InnerText);
            tData.ItemAttrlist = jJSON.FromJSON<ItemAttributeList>(node.SelectSingleNode("Attrlist").InnerText);

            // A repeated item code throws, so codes must be unique and this method must run only
            // once.
            m_Data.Add(tData.Code, tData);

            if (tData.Type == ITEM_TYPE.WEAPON)
            {
                m_WeaponData.Add(tData.Code, tData);
            }
        }
        IsDone = true;
    }
}
