/*
 * Gives every material on child mesh renderers its own render queue, counting up from StartRendQ
 * in child and material order.
 */
using UnityEngine;

public class yRendQueModify : MonoBehaviour {

	public int StartRendQ = 3000;



	void Awake()
	{
		MeshRenderer[] RendList = GetComponentsInChildren<MeshRenderer>();
		
		for (int i = 0; i < RendList.Length; ++i) {
			Material[] materials = RendList[i].materials;
			for(int j = 0; j < materials.Length; ++j)
			{
				materials[j].renderQueue = StartRendQ;

				StartRendQ++;
			}
			RendList[i].materials = materials;
		}


	}

}
