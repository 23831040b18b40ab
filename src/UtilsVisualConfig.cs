/*
 * On Awake, gives each configured part its material and copies the _MainTex, _MOSE and _BumpMap
 * textures from a source material onto it. The parts end up with those shared textures while
 * keeping separate materials. Nothing happens without a source material, and entries with no
 * GameObject are skipped.
 */
using UnityEngine;

public class UtilsVisualConfig : MonoBehaviour
{
	[Tooltip("The original material where we are going to copy the textures")]
	public Material originalMaterial;
	[Tooltip("Config for each part of the item")]
	public UtilsVisualConfigArray[] visualConfig;

	#region LIFECYLCLE

	private void Awake()
	{
		if( originalMaterial == null )
		{
			return;
		}
		
		Texture mainTex = originalMaterial.GetTexture("_MainTex");
		Texture mose = originalMaterial.GetTexture("_MOSE");
		Texture bumpMap = originalMaterial.GetTexture("_BumpMap");

		if( visualConfig != null )
        {
			for( int i = 0; i < visualConfig.Length; i++ )
            {
				if( visualConfig[i].gameObject == null )
				{
					continue;
				}
				
				Renderer rend = visualConfig[i].gameObject.GetComponent<Renderer>();
				rend.material = visualConfig[i].material;
				// Reading rend.material gives the renderer its own instance, so these calls leave
				// the assigned material asset unchanged.
				rend.material.SetTexture("_MainTex", mainTex);
				rend.material.SetTexture("_MOSE", mose);
				rend.material.SetTexture("_BumpMap", bumpMap);
			}
		}
	}

	#endregion
	
	[System.Serializable]
	public class UtilsVisualConfigArray
    {
		public GameObject gameObject;
		public Material material;
	}
}
