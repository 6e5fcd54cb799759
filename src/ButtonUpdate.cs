/*
 * Drives one upgrade row in a menu: Init labels it and wires its button to UseUpdateAction with
 * the row's UpgradeType and itself, UpdateData shows the stat and level progress, and Use and
 * ResetUse swap the bar color between used and unused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonUpdate : MonoBehaviour
{
    [SerializeField] private Button    buttonUseUpdate;
    [SerializeField] private Image     stateUpgradeImage;
    [SerializeField] private Text      NameUpgrade;
    [SerializeField] private Text      CurrentStatText;
    [SerializeField] private Color     useUpdateColor;
    [SerializeField] private Color     notusedUpdateColor;
    [SerializeField] private UpgradeType upgradeType;
    public Action<UpgradeType, ButtonUpdate> UseUpdateAction;

    public void Init(float stat, float statLvl, float statLvlMax, string name, UpgradeType upgradeType)
    {
        NameUpgrade.text       = name;
        this.upgradeType       = upgradeType;
        buttonUseUpdate.onClick.RemoveAllListeners();
        // Clearing listeners first keeps repeated Init calls from firing the action more than once
        // per click.
        buttonUseUpdate.onClick.AddListener(() => { UseUpdateAction?.Invoke(upgradeType, this); });

        UpdateData(stat,  statLvl, statLvlMax);
 
        ResetUse();
    }

    public void UpdateData(float stat, float statLvl, float statLvlMax)
    {
        if (statLvl >= statLvlMax)
        {
            CurrentStatText.text = "MAX";
            stateUpgradeImage.fillAmount = 1;
            buttonUseUpdate.interactable = false;
        }
        else
        {
            buttonUseUpdate.interactable = true;
            CurrentStatText.text = stat.ToString();
            // Progress counts level 0 as one step: level 1 of max 4 gives (1 + 1) / (4 + 1) = 0.4.
            stateUpgradeImage.fillAmount = (statLvl + 1) / (statLvlMax + 1);
        }
        
    }

    public void ResetUse()
    {
        stateUpgradeImage.color = notusedUpdateColor;
    }

    public void Use()
    {
        stateUpgradeImage.color = useUpdateColor;
    }
}
