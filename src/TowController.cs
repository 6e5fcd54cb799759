/*
 * Couples a car to the tow truck by adding a CharacterJoint to the tow collider's object, and
 * removes the joint again. Init must run first, because Update does nothing until it assigns _rcc.
 * The Attach button opens a 0.5 s window, and Update couples during that window when the hook tip
 * holds a car. Coupling halves engine torque and scales max speed by 0.8, and decoupling divides
 * both back. workMode freezes the truck and reparents the tow collider depending on the
 * manipulator's positions.
 */
using System.Collections;

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

using System;

public class TowController : MonoBehaviour
{
    [Header("Hook")]
    public Hook towTip;
    [SerializeField] private Collider _towCollider;
    /// <summary>
    /// Joint on the tow collider's object; Update treats it being non-null as the truck being
    /// coupled.
    /// </summary>
    private Joint _joint;



    public GameObject AnchorHook;



    public MeshRenderer Hook;

    public GameObject AnchorPostionDriveHook;



    public Action<string> CarCoupled;
    public System.Action CarDecoupled;
    private RCCCarControllerV2 _rcc;
    private Rigidbody _rigidbodyCar;
    [HideInInspector] public Button AttachCar;
    [HideInInspector] public Button DriveModeButton;
    [HideInInspector] public RCCUIDashboardButton TowButton;
    private Text _attachCarText;


    private const string ATTACH = "ATTACH";
    private const string DETACH = "DETACH";
    private Manipulator manipulator;
    private bool canAttach;

    public bool workMode;

    [SerializeField]
    private Vector3 hookRotBasik;

    public Action AttachAction;

    [Header("Other")]
    [SerializeField] private float _damageTimer = 5f;
    /// <summary>
    /// Both timers grow by deltaTime each frame. _cullDownTimer is reset to 0 on decouple, so a new
    /// coupling needs at least 0.5 s after it.
    /// </summary>
    private float _cullDownTimer = 1f;

    public void Init(Button attachCarButton, RCCUIDashboardButton towButton, Button driveModeButton)
    {
        AttachCar = attachCarButton;
        TowButton = towButton;

        DriveModeButton = driveModeButton;


        _attachCarText = AttachCar.GetComponentInChildren<Text>();
        _rcc = gameObject.GetComponent<RCCCarControllerV2>();

        // Clearing first keeps ClickedAttach as the only listener even if Init runs more than
        // once.
        AttachCar.onClick.RemoveAllListeners();
        AttachCar.onClick.AddListener(ClickedAttach);


        // The dashboard's decouple event is forwarded to CarDecoupled, with a null check for when
        // no one subscribes.
        towButton.CarDecouple += () => { if (CarDecoupled != null) CarDecoupled(); };
        _rigidbodyCar = gameObject.GetComponent<Rigidbody>();



        manipulator = GetComponent<Manipulator>();



         // Hook's local rotation is captured at Init time into hookRotBasik.
         hookRotBasik = Hook.gameObject.transform.localEulerAngles;

    }


    /// <summary>
    /// Sets canAttach, and CantBeAttached clears it 0.5 s later, so a click only couples if Update
    /// finds a car within that time.
    /// </summary>
    private void ClickedAttach()
    {
        canAttach = true;
        Invoke("CantBeAttached", 0.5f);
    }



    [ContextMenu("T1")]
    public void TEST1()
    {
        // Applies the same 0.5 torque factor that CreateJoint uses; TEST2 reverses it.
        GameManager.instance.PlayerCarControllerV2.engineTorque *= 0.5f;

    }

    [ContextMenu("T2")]
    public void TEST2()
    {
        GameManager.instance.PlayerCarControllerV2.engineTorque /= 0.5f;
    }

    private void CantBeAttached()
    {

        canAttach = false;
    }

    private void TimeCalculater()
    {
        _damageTimer += Time.deltaTime;
        _cullDownTimer += Time.deltaTime;
    }

    private void Update()
    {
    
        if (_rcc == null) return;


        if (workMode)
        {
            // While working, the truck's velocity is zeroed every frame so it cannot roll.
            _rigidbodyCar.velocity = Vector3.zero;
            
            if (_joint !=null)
            {
               
                   // With a car coupled, drive mode is offered only when the hook and both
                   // manipulator parts are at their max positions.
                   if (manipulator.isMaxPositionHook && manipulator.isMaxPositionPart1 && manipulator.isMaxPositionPart2)
                {
                    DriveModeButton.interactable = true;
                }
                   else
                {
                    _towCollider.gameObject.transform.SetParent(AnchorHook.transform);
                    DriveModeButton.interactable = false;
                }
                
                
            }
            else
            {
                DriveModeButton.interactable = true;
                _towCollider.gameObject.transform.SetParent(AnchorHook.transform);
            }
           
           
        }
        else
        {
            // In drive mode, a coupled tow collider follows the drive-position anchor instead of
            // the work anchor.
            if (_joint != null) _towCollider.gameObject.transform.SetParent(AnchorPostionDriveHook.transform);         
        }
      



          

        TimeCalculater();
        // && binds before ||, so every case needs a joint: tow switched off, joint lost its body,
        // or tow on but not flagged coupled.
        if (!_rcc.towOn && _joint || (_joint && _joint.connectedBody == null ||
            _rcc.towOn && !_rcc.towCoupled && _joint))
        {
            if (towTip.carToEvacuate!=null)
            {
                towTip.carToEvacuate.ChangeState(EvacuationState.Decoupled);
            }
            
            if (_joint)
            {
                Destroy(_joint);
                // Reverses CreateJoint's factors, e.g. torque 400 becomes 200 when coupled and 400
                // again here, and max speed 200 becomes 160, then 200.
                GameManager.instance.PlayerCarControllerV2.engineTorque /= 0.5f;
                GameManager.instance.PlayerCarControllerV2.maxspeed /= 0.8f;
                RCCCarCamera.instance.SetOldPositionCamera();
            }

            _cullDownTimer = 0f;
            _rcc.towCoupled = false;

            // The manipulator's hook and first part are blocked again while nothing is towed.
            manipulator.SetBlokedPostionHook(true);
            manipulator.SetBlokedPostionFirstPart(true);
            GameManager.instance.taskController.targetArrow.target = GameManager.instance.taskController.currentTask.carToEvacuate.transform;

        }
        else if (towTip.carToEvacuate != null && (_joint == null || _joint.connectedBody == null))
        {

                _towCollider.enabled = true;
                AttachCar.interactable = true;
                _attachCarText.text = ATTACH;

                // Couples only if Attach was clicked in the last 0.5 s and more than 0.5 s have
                // passed since the last decouple.
                if (_cullDownTimer > 0.5f && canAttach)
                {
                   
                    // Cleared at once so one click couples only once.
                    canAttach = false;
                    _rcc.towCoupled = true;
                    CreateJoint();
                    towTip.carToEvacuate.ChangeState(EvacuationState.Coupled);
                    if (CarCoupled!=null)
                    {
                        CarCoupled(towTip.carToEvacuate.name);
                    }
                   
                    manipulator.SetBlokedPostionHook(false);
                    manipulator.SetBlokedPostionFirstPart(false);
                    GameManager.instance.OpenHelper("Great! Now tow this car to the destination.");
                    GameManager.instance.taskController.targetArrow.target = GameManager.instance.taskController.FiishPrefab.transform;
                }
        }
        else if (_rcc.towCoupled)
        {
            _towCollider.enabled = false;
            AttachCar.interactable = true;
            _attachCarText.text = DETACH;
        }
        else
        {
            // No car in range and nothing coupled, so Attach is disabled.
            _towCollider.enabled = true;
            AttachCar.interactable = false;
            _attachCarText.text = ATTACH;
        }
    }

    /// <summary>
    /// Expects the CharacterJoint that CreateJoint just added. Twist and swing limits are in
    /// degrees.
    /// </summary>
    private void SetUpJoint()
    {
        CharacterJoint charJoint = _towCollider.gameObject.GetComponent<CharacterJoint>();
        SoftJointLimit sjl = charJoint.lowTwistLimit;
        sjl.limit = -46f;
        charJoint.lowTwistLimit = sjl;
        sjl = charJoint.highTwistLimit;
        sjl.limit = 90f;
        charJoint.highTwistLimit = sjl;
        sjl = charJoint.swing1Limit;
        sjl.limit = 15f;
        charJoint.swing1Limit = sjl;


        sjl = charJoint.swing2Limit;
        sjl.limit = 3f;
        charJoint.swing2Limit = sjl;

        if (towTip.carToEvacuate.JoinPoint)
        {

            Vector3 connectAnchor = towTip.carToEvacuate.JoinPoint.transform.localPosition;
            CarEvacuation carEvacuation = towTip.carToEvacuate;
            // With a JoinPoint local z of -2.3, the car is placed 2.3 units along Hook's forward
            // axis, then unparented and aligned to the truck's rotation.
            var pos = Math.Abs(carEvacuation.JoinPoint.gameObject.transform.localPosition.z);
            Debug.Log(towTip.gameObject.transform.position);
            carEvacuation.gameObject.transform.SetParent(Hook.gameObject.transform);
            carEvacuation.gameObject.transform.localPosition = Vector3.zero + Vector3.forward * pos;
            carEvacuation.gameObject.transform.SetParent(null);
            carEvacuation.gameObject.transform.rotation = transform.rotation;
            charJoint.autoConfigureConnectedAnchor = false;
            charJoint.anchor = Vector3.zero;
            // The anchor is set by hand at the JoinPoint's local position raised 0.71 units,
            // because auto-configuration is switched off.
            charJoint.connectedAnchor = connectAnchor + Vector3.up * 0.71f;
        }

        charJoint.connectedBody = towTip.carToEvacuate.GetComponent<Rigidbody>();
        charJoint.connectedBody.velocity = Vector3.zero;
        charJoint.connectedBody.isKinematic = false;
        charJoint.connectedBody.velocity = Vector3.zero;
        // Storing the joint here is what Update later sees as the coupled state.
        _joint = _towCollider.gameObject.GetComponent<Joint>();
    }


    /// <summary>
    /// CreateJoint
    /// </summary>
    [ContextMenu("CreateJoint")]
    public void CreateJoint()
    {
        // The joint and the speed factors are applied only when no joint exists, while CarsDontFly
        // is started on every call.
        if (_joint == null)
        {



            _towCollider.gameObject.AddComponent<CharacterJoint>();
            SetUpJoint();


            GameManager.instance.PlayerCarControllerV2.engineTorque *= 0.5f;
            GameManager.instance.PlayerCarControllerV2.maxspeed *= 0.8f;
            RCCCarCamera.instance.SetNewPositionCamera();

            if (AttachAction!=null)
            {
                AttachAction();
            }
            
        }
        StartCoroutine("CarsDontFly");
    }

    /// <summary>
    /// After 0.1 s both bodies are made non-kinematic and stopped, and 0.3 s later the towed car's
    /// velocity is cleared again.
    /// </summary>
    IEnumerator CarsDontFly()
    {
        yield return new WaitForSeconds(0.1f);
        if (towTip.carToEvacuate)
        {
            gameObject.GetComponent<Rigidbody>().isKinematic = false;
            gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            towTip.carToEvacuate.GetComponent<Rigidbody>().isKinematic = false;
            towTip.carToEvacuate.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        yield return new WaitForSeconds(0.3f);
        if (towTip.carToEvacuate)
        {
            towTip.carToEvacuate.GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
    }


    private void OnCollisionEnter(Collision collision)
    {
        // Only impacts with a contact and a relative speed of at least 7 count.
        if (collision.contacts.Length < 1 || collision.relativeVelocity.magnitude < 7f)
            return;
  

        // Resets _damageTimer at most once every 5 s; nothing else happens on the impact here.
        if (_damageTimer > 5f)
        {
            _damageTimer = 0f;
        }
    }
}
