using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Unlocks the buttons of the unlocked levels; levelButton must have an entry for each level.
/// </summary>
public class LevelSelectionScript : MonoBehaviour
{
	public List<Button> levelButton = new List<Button>();
	public static int levelNumber;
	public GameObject vehicleSelectionPanel;
	public GameObject loading;
	PlayerData data;
	void Awake()
	{
		data = DataManager.instance.Load();
		levelNumber = 0;
		SetLocks();
	}
	void SetLocks()
	{
		for (int i = 0; i < data.levels.Count; i++)
		{
			levelButton[i].interactable = data.levels[i].islevelUnlocked;
		}
	}
	/// <summary>
	/// Keeps the chosen level in a static and hands it to the vehicle selection panel, which buys or plays it.
	/// </summary>
	public void SetLevelNumber(int levelNo)
	{
		levelNumber = levelNo;
		gameObject.SetActive(false);
		vehicleSelectionPanel.SetActive(true);
		VehicleSelectionScript.instance.currentLevel = levelNo;
	}
	public void PlayLevel()
	{
		loading.SetActive(true);
		StartCoroutine(WaitForLoad(vehicleSelectionPanel));
	}
	IEnumerator WaitForLoad(GameObject toSetActiveTrue)
	{
		yield return new WaitForSeconds(1);
		toSetActiveTrue.SetActive(true);
		loading.SetActive(false);

	}
}
