using System;
using UnityEngine.UI;

/// <summary>
/// One stat line of a garage card.
/// </summary>
[Serializable]
public class GuiCharacteristicsInfo
{
    public Text NameCharacteristicsText;
    public Text CountText;
}
