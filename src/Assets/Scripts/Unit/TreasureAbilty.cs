using UnityEngine;

// A unit's treasure bonuses, from the treasure levels of its side (jMngTreasureAbilityData.GetValue, in percent).
public class TreasureAbilty
{
    yUnitCtrl.UNITOWNER Owner;

    public void Set(yUnitCtrl.UNITOWNER owner)
    {
        Owner = owner;
    }

    // The bonus as a fraction.
    public float GetValue(TREASURE treasure)
    {
        // The table value is in percent, so a value of 15 gives 0.15.
        return jAssetBundleMng.MngTreasureAbilityData.GetValue(Owner, treasure) / 100f;
    }

    // Whether the treasure's effect happens this time: its value is the chance in percent.
    public bool IsAbilty(TREASURE treasure)
    {
        // A value of 0 never triggers, since the roll is never below 0.
        return Random.Range(0f, 100f) < jAssetBundleMng.MngTreasureAbilityData.GetValue(Owner, treasure);
    }
}
