using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Unlocks the first unlockedLevels buttons; levelButton must have at least that many entries.
/// </summary>
public class LevelSelectionScript : MonoBehaviour
{
	public List<Button> levelButton = new List<Button>();
	public static int levelNumber;
	public GameObject vehicleSelectionPanel;
	public GameObject loading;
	int unlockedLevels;
	PlayerData data;
	void Awake()
	{
		data = DataManager.instance.Load();
		levelNumber = 0;
		unlockedLevels = data.unlockedLevel;
		SetLocks();
	}
	void SetLocks()
	{
		for (int i = 0; i < unlockedLevels; i++)
		{
			levelButton[i].interactable = true;
		}
	}
	/// <summary>
	/// Stores the chosen level in a static so it survives into the vehicle selection panel.
	/// </summary>
	public void SetLevelNumber(int levelNo)
	{
		levelNumber = levelNo;
		gameObject.SetActive(false);
		vehicleSelectionPanel.SetActive(true);
	}
	public void PlayLevel()
	{
		loading.SetActive(true);
		// WaitForLoad is given null and calls SetActive on it after one second.
		StartCoroutine(WaitForLoad(null));
	}
	IEnumerator WaitForLoad(GameObject toSetActiveTrue)
	{
		yield return new WaitForSeconds(1);
		toSetActiveTrue.SetActive(true);
		loading.SetActive(false);

	}
}
