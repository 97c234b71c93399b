using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(MeshRenderer))]
[RequireComponent(typeof(MeshFilter))]
public class meshcombine : MonoBehaviour {
	
	/// <summary>
	/// Merges all child meshes into one new child object per material and hides the original
	/// renderers.
	/// </summary>
	void Start () {
		//allocate Matrix for storing WorldToLocal transform
		Matrix4x4 myTransform = transform.worldToLocalMatrix;
		
		//build a list of materials and how many meshes share that material
		Dictionary<Material, List<CombineInstance>> combineInstanceArrays = new Dictionary<Material, List<CombineInstance>>();
		
		MeshRenderer[] meshRenderers = GetComponentsInChildren<MeshRenderer>();
		
		foreach (MeshRenderer meshRenderer in meshRenderers) {
			foreach(Material sharedMaterial in meshRenderer.sharedMaterials) {
				// Null material slots are skipped, and each material gets exactly one list.
				if (sharedMaterial != null && !combineInstanceArrays.ContainsKey(sharedMaterial))
					combineInstanceArrays.Add(sharedMaterial, new List<CombineInstance>());
			}
		}
		
		//Get all filters, build mesh and light map lists
		MeshFilter[] meshFilters = GetComponentsInChildren<MeshFilter>();
		// Each mesh goes only into the group of its renderer's first shared material.
		foreach (MeshFilter meshFilter in meshFilters) {
			// Filters with no mesh, no renderer or an empty first material slot are skipped.
			Renderer filterRenderer = meshFilter.GetComponent<Renderer>();
			if (meshFilter.sharedMesh == null || filterRenderer == null || filterRenderer.sharedMaterial == null)
				continue;
	
			// Combine instance
			CombineInstance combineInstance = new CombineInstance();
			combineInstance.mesh = meshFilter.sharedMesh;
			
			// Child-to-world then world-to-this-object, so vertices land in this object's local
			// space.
			combineInstance.transform = myTransform * meshFilter.transform.localToWorldMatrix;
			
			//Add to correct data type
			combineInstanceArrays[filterRenderer.sharedMaterial].Add(combineInstance);
			
			//Disable object
			filterRenderer.enabled = false;
		}
		
		//Finally build object
		foreach (Material material in combineInstanceArrays.Keys) {
			//Create object
			var go = new GameObject("Combined mesh");
			// Identity local transform, so the baked matrices are not applied a second time.
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale    = Vector3.one;
	 
			MeshFilter filter = go.AddComponent<MeshFilter>();
			// Sub-meshes are merged and each instance's transform is applied.
			filter.mesh.CombineMeshes(combineInstanceArrays[material].ToArray(), true, true);
	 
			MeshRenderer renderer = go.AddComponent<MeshRenderer>();
			renderer.material = material;
		}
	}

}
