using UnityEngine;

/// <summary>
/// One catalogue entry: the Resources path of a character, board or glider prefab, loaded when first asked for
/// and kept until Unload.
/// </summary>
public class BMXCharacterAssetData
{
	public string Path;
	private GameObject m_Prefab;

	public GameObject Prefab
	{
		get
		{
			if (m_Prefab == null)
			{
				m_Prefab = (GameObject)Resources.Load(Path);
			}
			return m_Prefab;
		}
	}

	public void Unload()
	{
		m_Prefab = null;
	}
}
