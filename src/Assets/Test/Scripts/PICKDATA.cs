// What a touch picked (yPickingSystem.GetPickPosition): PickType 0 nothing or UI, 1 ground at vPos, 2 an enemy Target.
using UnityEngine;

public struct PICKDATA
{
    public int PickType;
    public Vector3 vPos;
    public GameObject Target;
}
