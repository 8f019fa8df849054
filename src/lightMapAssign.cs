using UnityEngine;

public class lightMapAssign : MonoBehaviour {

	public GameObject prefab; // prefab index for light map assignment

	/// <summary>
	/// Copies lightmap data from the prefab's Renderer; both objects need a Renderer.
	/// </summary>
	void Start () // just assign only ( not world static but sill for indexing that will count in realtime)
	{
		Renderer rendererFormPrefab = prefab.GetComponent<Renderer>();

		int lightMapIndex = rendererFormPrefab.lightmapIndex; // atlas index
		Vector4 lightMapScaleOffset = rendererFormPrefab.lightmapScaleOffset; // starting position
		int realtimeLightmapIndex = rendererFormPrefab.realtimeLightmapIndex; // the equaton to assigning the atlas

		Renderer rendererFormGo = gameObject.GetComponent<Renderer>();
		rendererFormGo.lightmapIndex = lightMapIndex;
		rendererFormGo.realtimeLightmapIndex = realtimeLightmapIndex;
		rendererFormGo.lightmapScaleOffset = lightMapScaleOffset;
	}
}
