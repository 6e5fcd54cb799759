using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Places player, towed-car and finish marks on the map by projecting world positions through the
/// map camera.
/// </summary>
public class MapPopup : MonoBehaviour {
    private Popup _popup; 

    public Camera MapCamera;
    public RectTransform PlayerMark;
    public RectTransform TargetMark;
    public RectTransform TowtMark;

    [HideInInspector] public Transform Player;
    [HideInInspector] public Transform Target;
    [HideInInspector] public Transform Finish;

    /// <summary>
    /// Lazily caches the Popup so Start and Close work whichever runs first.
    /// </summary>
    private Popup popup
    {
        get
        {
            if(_popup == null)
            {
                _popup = GetComponent<Popup>();
            }
            return _popup; 
        }
    }

    void Start () {
        MapCamera = GameManager.instance.CameraMap.GetComponent<Camera>();
        if (popup.closeOnAwake) Close(); 
    }

    public void Show()
    {
        popup.Show();
        MapCamera.enabled = true;
        StartCoroutine(DisableCamera());
        Player = GameManager.instance.playerTransform;
        // Requires an object tagged "Finish" in the scene; FindGameObjectWithTag returns null
        // otherwise.
        Finish = GameObject.FindGameObjectWithTag("Finish").transform;
        Target = GameManager.instance.taskController.currentTask.carToEvacuate.transform;
        PlayerMark.anchoredPosition = RectTransformUtility.WorldToScreenPoint(MapCamera, Player.position);
        // Negated so the mark turns the same visual way on screen as the player's yaw in the
        // world.
        PlayerMark.localEulerAngles = new Vector3(0, 0, -Player.eulerAngles.y); 
        TargetMark.anchoredPosition = RectTransformUtility.WorldToScreenPoint(MapCamera, Finish.position);
        TowtMark.anchoredPosition = RectTransformUtility.WorldToScreenPoint(MapCamera, Target.position);
    }
    /// <summary>
    /// Turns the map camera off after just over half a second of unscaled time, so it still runs
    /// while the game is paused.
    /// </summary>
    IEnumerator DisableCamera()
    {
        var timeWait = 0f;
        while (timeWait <= 0.5f)
        {
            yield return null;
            timeWait += Time.unscaledDeltaTime;
        }
        MapCamera.enabled = false; 
    }
    public void Close()
    {
        popup.Close();
        MapCamera.enabled = false; 
    }
}
