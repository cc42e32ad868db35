using UnityEngine;

/// <summary>
/// The scene's runner: puts the selected character and board in the scene and moves the camera to its shots.
/// </summary>
public class csGranRun : MonoBehaviour
{
	public static csGranRun Instance;

	/// <summary>
	/// Where the camera stands for each shot, in the order of CutsceneCameraTransform.
	/// </summary>
	public Transform[] CameraTransforms;

	private GameObject m_Character;
	private GameObject m_Board;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Replaces the character and board in the scene with the catalogue's selected ones. The flags are the
	/// run's and the menu's; the run is not among these files, and the menu's call is the only one made.
	/// </summary>
	public void CreateCharacter(bool inGame, bool withBoard)
	{
		if (m_Character != null)
		{
			Destroy(m_Character);
		}
		if (m_Board != null)
		{
			Destroy(m_Board);
		}
		m_Character = Place(BMXCharaceBikeManager.Instance.GetCharacter(PlayerData.CharacterSelected, PlayerData.CharacterCostumeSelected));
		m_Board = Place(BMXCharaceBikeManager.Instance.GetBike(PlayerData.BikeSelected, GameData.CurrentBikeCostume));
	}

	/// <summary>
	/// The camera jumps to the shot at once; there is no transition here for cancelTransition to cut short.
	/// </summary>
	public void ApplyInstantCameraTransform(CutsceneCameraTransform shot, bool cancelTransition)
	{
		Camera.main.transform.position = CameraTransforms[(int)shot].position;
	}

	private GameObject Place(BMXCharacterAssetData asset)
	{
		GameObject placed = (GameObject)Instantiate(asset.Prefab);
		placed.transform.parent = transform;
		return placed;
	}
}
