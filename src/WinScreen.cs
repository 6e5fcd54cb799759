using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission results: shows the reward and pays it.
/// </summary>
public class WinScreen : MonoBehaviour
{
    public Text rewardText;

    public void Show(int reward)
    {
        gameObject.SetActive(true);
        rewardText.text = reward.ToString();
        GameManager.instance.AddGold(reward);
        PlayerData.instance.SaveData();
    }
}
