/*
 * Toggles the tow truck's gear: each button press flips a scrollbar between 0 and 1 and starts the
 * car's ChangingGear coroutine with the matching argument. Init must run first to bind the player
 * car and the single click handler.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowGear : MonoBehaviour
{
    public Scrollbar gearBoxScrollbar;
    public Button gearBoxButton;
    private RCCCarControllerV2 rcc;

    public void Init()
    {
        rcc = GameManager.instance.PlayerCarControllerV2;
        gearBoxButton.onClick.RemoveAllListeners();
        gearBoxButton.onClick.AddListener(() =>
        {
            if (rcc.currentGear < 5)
            {
                // Works only when currentGear is below 5 and the car is slower than 5 or already
                // in reverse.
                if (rcc.speed < 5 || rcc.reverseGear)
                {

                    // A value that rounds to 0 becomes 1, and anything else becomes 0.
                    gearBoxScrollbar.value = Mathf.RoundToInt(gearBoxScrollbar.value) == 0 ? 1 : 0;
                    ChangeGear(gearBoxScrollbar.value);



                    // Value 0 loads sprite dr1 and value 1 loads dr2 from Resources.
                    gearBoxButton.GetComponent<Image>().sprite =
                        Resources.Load<Sprite>("Images/dr" + Mathf.RoundToInt(gearBoxScrollbar.value + 1));
                }
            }
        });
    }
    private void ChangeGear(float val)
    {
        var mode = Mathf.RoundToInt(val);
        Debug.Log(mode);
        // Mode 0 passes 0 to ChangingGear and mode 1 passes -1.
        if (mode == 0)
        {
            
            rcc.StartCoroutine("ChangingGear", 0);
        }
        else
        {
            
            rcc.StartCoroutine("ChangingGear", -1);
        }
    }
}
