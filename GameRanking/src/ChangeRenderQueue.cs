using UnityEngine;

public class ChangeRenderQueue : MonoBehaviour
{
	public bool IsShareMaterials = false;//是否共享材质，如果要共享材质，并且是在编辑状态则请设为true
	public int _renderQueue = 3000;//想设置的渲染队列
	static Material newMaterial;//共享材质
	// Use this for initialization
	void Start()
	{
		// The first instance creates the static shared material; every later instance that shares
		// materials reuses it, and the others keep their own.
		if (newMaterial == null)
		{
			renderer.material.renderQueue = _renderQueue;
			newMaterial = renderer.sharedMaterial;
			//通过不同的颜色来验证修改正确否
			if (Debug.isDebugBuild)
				newMaterial.color = new Color(1, 1, 0);
		}
		else if (IsShareMaterials)
		{
			renderer.sharedMaterial = newMaterial;
		}
		SetMaterialRenderQueue();
	}

	void SetMaterialRenderQueue()
	{
		if (renderer != null && renderer.sharedMaterial != null)
		{
			renderer.sharedMaterial.renderQueue = _renderQueue;
		}//当材质修改后且始于安全的设置时，我们将关闭此脚本
		// With shared materials in play mode one pass is enough; otherwise Update reapplies the
		// queue every frame.
		if (IsShareMaterials && Application.isPlaying)
		{
			enabled = false;
		}
	}
	// Update is called once per frame
	void Update()
	{
		SetMaterialRenderQueue();
	}
}
