/*
 * On Awake, gives the materials of child particle renderers consecutive render queues, counting up
 * from StartRendQ.
 */
using UnityEngine;

public class RendQueModifyParticle : MonoBehaviour {
	public int StartRendQ = 3000;
	
	void Awake()
	{
		ParticleRenderer[] renderers = GetComponentsInChildren<ParticleRenderer>();  
		
		for( int i = 0; i < renderers.Length; i++ )  
		{     
			Material[] materials = renderers[i].materials;     
			
			for( int j = 0; j < materials.Length; j++ )     
			{  
				// The post-increment turns a start of 3000 with three materials into queues 3000,
				// 3001 and 3002.
				materials[j].renderQueue = StartRendQ++;      
			}    
			
			renderers[i].materials = materials;    
		}   
	}
}
