/*
 * Builds and gates a pack's level-select grid. CreateLevel spawns the buttons once. ShowLevels
 * locks them all, unlocks those up to the pack's current highest level and records the pack as the
 * selected one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelPackMenu : MonoBehaviour {

    public List<GameObject> levelButtons;
    public int packId;
    public GameObject levelButtonPrefab;
    public Transform levelButtonParent;
    public List<Sprite> levelCovers;
    
    [ContextMenu("CreateLevel")]

    public void CreateLevel()
    {
        // The bound is inclusive: a highestLevel of 9 yields ten buttons labelled 1 to 10.
        for (int i = 0; i <= PlayerData.levelPackInformation.levelPackInfo[packId].highestLevel; i++)
        {
            GameObject levelButton = Instantiate(levelButtonPrefab);
            levelButton.GetComponent<Transform>().SetParent(levelButtonParent);
            levelButtons.Add(levelButton);
            levelButton.transform.Find("Text").GetComponent<Text>().text = "" + (i + 1);
            levelButton.transform.localScale = Vector3.one;

            // Indexing by i hits the button just added only because the list starts empty, and
            // ShowLevels calls this only when it is empty.
            levelButtons[i].GetComponent<LevelButton>().mission = i;
            levelButtons[i].GetComponent<LevelButton>().pack = packId;

            levelButtons[i].GetComponent<Button>().onClick.AddListener(delegate
            {
                // Reads the selection already stored in PlayerData. The first level of pack 0
                // loads the tutorial; any other level hides this menu and opens the garage.
                if (PlayerData.missionPack == 0 && PlayerData.missionLevel == 0)
                {
                    MenuController.instance.LoadTutor();
                }
                else
                {
                    this.gameObject.SetActive(false);
                    MenuController.instance.ActivateGarage();
                }
            });

            levelButton.transform.Find("Mask").GetChild(0).GetComponent<Image>().sprite = levelCovers[Random.Range(0, levelCovers.Count)];
        }
    }
    public void ShowLevels()
    {

        if (levelButtons.Count == 0)
        {
            CreateLevel();

        }
        int highestOpenLevel = PlayerData.levelPackInformation.levelPackInfo[packId].currentHighestLevel;
        if (Debug.isDebugBuild)
        {
            // Debug builds unlock every level.
            highestOpenLevel = levelButtons.Count - 1;
        }

        // Locking every button first keeps levels above the open range locked when ShowLevels is
        // called again.
        for (int i = 0; i <= levelButtons.Count - 1; i++)
        {
            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = true;
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1, 1, 1, 0.5f);
            levelButtons[i].GetComponent<Button>().interactable = false;
        }
        // highestOpenLevel must be below the button count, or the indexer throws.
        for (int i = 0; i <= highestOpenLevel; i++)
        {
            levelButtons[i].transform.Find("Mask").Find("Lock").GetComponent<Image>().enabled = false;
            levelButtons[i].transform.Find("Mask").Find("ImageCar").GetComponent<Image>().color = new Color(1, 1, 1, 1f);
            levelButtons[i].GetComponent<Button>().interactable = true;
        }
        PlayerData.missionPack = packId;
    }
}
