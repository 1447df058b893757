/*
 * Base MonoBehaviour for unit passives, whose virtual OnStop hook is empty by default.
 */
using UnityEngine;

public class yUnitPassive : MonoBehaviour
{
	public yUnitPassive()
	{
	}
	public virtual void OnStop()
	{
	}
	void Start ()
	{
    }

    void Update()
    {
	}
}
