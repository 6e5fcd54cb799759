/*
 * Runs the garage screen: Init subscribes to every car button so choosing a car swaps this menu
 * for the upgrade screen, the money label refreshes on enable or on request, and Start and buy
 * clicks spawn a helper prefab with advice text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GarageMenu : MonoBehaviour
{
    public Text MoneyText;

    [SerializeField] private UpgradeController upgradeController;

    [SerializeField] private List<ButtonCar> carButtons;

    public void Init()
    {
        foreach (var carButton in carButtons)
        {
            // Each Init call adds another subscription, so calling it twice runs UseCar twice per
            // choice.
            carButton.UseCarAction += UseCar;
        }
    }

    private void UseCar()
    {
        upgradeController.gameObject.SetActive(true);
        gameObject.SetActive(false);
    }

    void Start()
    {
        var help = Instantiate((GameObject)Resources.Load("Prefabs/Helper"));
        help.GetComponentInChildren<Text>().text = "Remember - sometimes it’s better to upgrade your present truck to buy new one. It’s good to have a choice, but spend your cash wisely.";
    }

    public void UpdateMoney()
    {
        MoneyText.text = PlayerData.Gold.ToString();
    }

    private void OnEnable()
    {
        MoneyText.text = PlayerData.Gold.ToString();
    }
    
    public void ClickButtonBuy()
    {
        var help = Instantiate((GameObject)Resources.Load("Prefabs/Helper"));
        help.GetComponentInChildren<Text>().text = "Good choice! I’ll definitely help you work better.";
    }
}
