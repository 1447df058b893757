using UnityEngine;

public class RendQueModifyParticle : MonoBehaviour {
	public int StartRendQ = 3000;
	
	void Awake()
	{
		ParticleRenderer[] renderers = GetComponentsInChildren<ParticleRenderer>();  
		
		for( int i = 0; i < renderers.Length; i++ )  
		{     
			Material[] BNmaterials = renderers[i].materials;     
			
			for( int j = 0; j < BNmaterials.Length; j++ )     
			{  
				BNmaterials[j].renderQueue = StartRendQ++;      
			}    
			
			renderers[i].materials = BNmaterials;    
		}   
	}
}
