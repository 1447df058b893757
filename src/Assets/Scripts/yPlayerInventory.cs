/*
 * Holds the items bought during play and turns them into booty changes and hero equipment bonuses.
 * OnBuyItem checks booty and two grade rules before deducting the price and appending the item,
 * OnSellItem refunds half and removes it, and both refresh the booty label. ApplyHeroBattleAbility
 * later walks the same list to rebuild the hero's equipment stats, so buying alone changes no
 * stats. The hero and the label are reached through the yPlayMain found in Awake.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class yPlayerInventory : MonoBehaviour {

    /// <summary>
    /// Found once in Awake; every method goes through its Hero and InventoryBootyCount, so a
    /// yPlayMain must be in the scene.
    /// </summary>
    private yPlayMain PlayMain;

    /// <summary>
    /// Bought items in purchase order; repeats are allowed except where the grade checks block
    /// them.
    /// </summary>
    private List<ItemData> MyItemlist = new List<ItemData>();

    public yStore Store;

	// Use this for initialization
	void Start () {
	
	}

    void Awake()
    {
        PlayMain = FindObjectOfType<yPlayMain>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Checks run in order, booty first, then the unique rule, then the artifact rule, and the
    /// first failure is returned with nothing changed. Only after all pass is the price taken, so
    /// 120 booty buying a 50-price item leaves 70.
    /// </summary>
    public INVENTORY_MESSAGE OnBuyItem(ItemData data)
    {
        yUnitAttribute hero = PlayMain.Hero.GetComponent<yUnitAttribute>();
        // Booty equal to the price is enough; the purchase then leaves zero.
        if( hero.Booty < data.Price )
        {
            return INVENTORY_MESSAGE.ERR_NOT_ENOUGH_BOOTY;
        }
        if( !CheckUnique(data) )
        {
            return INVENTORY_MESSAGE.ERR_UNIQUE;
        }
        if( !checkArtifact(data) )
        {
            return INVENTORY_MESSAGE.ERR_ARTIFACT;
        }
        hero.Booty -= data.Price;
        MyItemlist.Add(data);
        ShowBooty();
        return INVENTORY_MESSAGE.BUYSUEECSS;
    }

    /// <summary>
    /// Refunds half the price, so a 100-price item gives back 50; Remove drops only the first equal
    /// entry in the list.
    /// </summary>
    public void OnSellItem(ItemData data)
    {
        PlayMain.Hero.GetComponent<yUnitAttribute>().Booty += data.Price / 2;
        MyItemlist.Remove(data);
        ShowBooty();
    }

    /// <summary>
    /// Writes the hero's current booty to the label; called after each change so the display keeps
    /// step.
    /// </summary>
    void ShowBooty()
    {
        PlayMain.InventoryBootyCount.text = PlayMain.Hero.GetComponent<yUnitAttribute>().Booty.ToString();
    }

    // Opens the store with the weapon goods.
    public void OpenStore()
    {
        ShowBooty();
        Store.OpenStore(DB.Instance.GetWeaponStoreItemData(), delegate { });
    }

    /// <summary>
    /// Returns the list itself, so callers that modify it change the inventory directly.
    /// </summary>
    public List<ItemData> GetItemList()
    {
        return MyItemlist;
    }

    /// <summary>
    /// A unique item is refused only when a unique item of the same Type is already held; other
    /// grades, and uniques of a different Type, pass.
    /// </summary>
    private bool CheckUnique(ItemData data)
    {
        if( data.Grade != ITEM_GRADE.UNIQUE )
        {
            return true;
        }

        for( int i = 0; i < MyItemlist.Count; i++ )
        {
            if( MyItemlist[i].Type == data.Type )
            {
                if( MyItemlist[i].Grade == ITEM_GRADE.UNIQUE )
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Artifacts are limited to one across the whole inventory whatever their Type; other grades
    /// always pass.
    /// </summary>
    private bool checkArtifact(ItemData data)
    {
        if( data.Grade != ITEM_GRADE.ARTIFACT )
        {
            return true;
        }

        for( int i = 0; i < MyItemlist.Count; i++ )
        {
            if( MyItemlist[i].Grade == ITEM_GRADE.ARTIFACT )
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Rebuilds equipment bonuses from every held item and each of its attributes in list order.
    /// Only the DAMAGEUP, DPUP and ATTACKSPEEDUP entries write to the hero, adding to EqAP, EqDP
    /// and EqSP; the other attributes change nothing here.
    /// </summary>
    public void ApplyHeroBattleAbility()
    {
        yUnitAttribute hero = PlayMain.Hero.GetComponent<yUnitAttribute>();
        // Must run before the loop, which only ever adds to the Eq fields.
        hero.ClearEquipEffect();

        foreach( ItemData item in MyItemlist )
        {
            foreach( STAT_ATTRIBUTE stat in item.Attrlist )
            {
                switch(stat.Attr)
                {
                    case ATTRIBUTE.STRUP:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.STRDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.DEXUP:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.DEXDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.INTUP:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.INTDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.DAMAGEUP:
                        {
                            // A POINT value adds stat.data as is; a PERCENT value adds that share
                            // of the hero's AP read before the change, so AP 200 with data 10 adds
                            // 20.
                            float myAp = hero.AP;
                            if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                            {
                                hero.EqAP += stat.data;
                            }
                            else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                            {
                                hero.EqAP += myAp * 0.01f * stat.data;
                            }
                        }
                        break;
                    case ATTRIBUTE.DAMAGEDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.HPUP:
                        break;
                    case ATTRIBUTE.HPDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.MANAUP:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.MANADOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.DPUP:
                        {
                            // Same rule on DP: DP 80 with a 25 percent entry adds 20 to EqDP.
                            float myDp = PlayMain.Hero.GetComponent<yUnitAttribute>().DP;
                            if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                            {
                                hero.EqDP += stat.data;
                            }
                            else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                            {
                                hero.EqDP += stat.data * myDp * 0.01f;
                            }
                        }
                        break;
                    case ATTRIBUTE.DPDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.TARGETDPUP:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.TARGETDPDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.MANARECOVERYUP:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.ATTACKSPEEDUP:
                        {
                            // Same rule on SP: a POINT entry of 0.5 adds 0.5 to EqSP, and a
                            // PERCENT entry of 10 on SP 1.2 adds 0.12.
                            float mySp = PlayMain.Hero.GetComponent<yUnitAttribute>().SP;
                            if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                            {
                                hero.EqSP += stat.data;
                            }
                            else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                            {
                                hero.EqSP += stat.data * mySp * 0.01f;
                            }
                        }
                        break;
                    case ATTRIBUTE.ATTACKSPEEDDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.LIFESTEAL:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.LIFEGIVE:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.DODGEUP:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.DODGEDOWN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.STURN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                    case ATTRIBUTE.NOSTURN:
                        if( stat.ValueType == ATTRIBUTE_TYPE.POINT )
                        {
                        }
                        else if( stat.ValueType == ATTRIBUTE_TYPE.PERCENT )
                        {
                        }
                        break;
                }
            }
        }
    }
}
