/*
 * Builds the prefab assets in code through Host.BuildAsset and makes them available in two ways.
 * The helper and one truck per car type are registered under path names. The level button, popup
 * and tree marker are kept in static fields that the scene builders read. Register therefore has
 * to run before MenuScene.Build and GameScene.Build, which would otherwise find these fields null.
 */
using System.Collections.Generic;
using Construction;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The prefabs that the scripts load from Resources or that the scenes hold, built in code.
/// </summary>
public static class Prefabs
{
    public static GameObject LevelButton;
    public static GameObject Popup;
    public static GameObject TreeMarker;

    public static void Register()
    {
        Host.RegisterPrefab("Prefabs/Helper", Host.BuildAsset(() =>
        {
            var helper = Obj("Helper");
            Label("Text", helper);
            return helper;
        }));
        foreach (CarType type in System.Enum.GetValues(typeof(CarType)))
        {
            // type is a fresh variable in each foreach iteration, so each truck builder sees its
            // own car type even if it runs after the loop; each truck is registered as Cars/
            // followed by the enum name.
            Host.RegisterPrefab("Cars/" + type, Host.BuildAsset(() => Truck(type)));
        }
        LevelButton = Host.BuildAsset(() =>
        {
            var go = Obj("LevelButton");
            go.Add<Image>();
            var levelButton = go.Add<LevelButton>();
            // A click calls CkickLevelButton on the LevelButton script of the same object.
            go.Add<Button>().onClick.AddPersistentListener(levelButton, "CkickLevelButton");
            Label("Text", go);
            var mask = Obj("Mask", go);
            mask.Add<Image>();
            Obj("Cover", mask).Add<Image>();
            Obj("Lock", mask).Add<Image>();
            Obj("ImageCar", mask).Add<Image>();
            return go;
        });
        Popup = Host.BuildAsset(() =>
        {
            var go = Obj("Popup");
            // The popup's text label goes into InGamePopup.messageText.
            go.Add<InGamePopup>().messageText = Label("Text", go);
            return go;
        });
        TreeMarker = Host.BuildAsset(() =>
        {
            var go = Obj("TreeMarker");
            go.Add<TreeIds>();
            return go;
        });
    }

    /// <summary>
    /// A tow truck: body, crane (part one turns, part two slides, the hook hangs from its end),
    /// the hook's trigger tip and the tow collider that the joint goes on.
    /// </summary>
    static GameObject Truck(CarType type)
    {
        var truck = Obj(type.ToString());
        truck.tag = "Player";
        // A box 2 tall centred at y = 1.1, so it spans y 0.1 to 2.1.
        Box(truck, new Vector3(0, 1.1f, 0), new Vector3(2, 2, 5));
        truck.Add<Rigidbody>().mass = 1500;
        var rcc = truck.Add<RCCCarControllerV2>();
        rcc.engineTorque = 300;
        rcc.maxspeed = 100;
        truck.Add<TowGear>();
        var floor = Obj("Floor", truck);
        var view = truck.Add<CarView>();
        // The truck's CarView shows the truck itself, with Floor as its floor transform.
        view.view = truck;
        view.FloorTransform = floor.transform;
        view.type = type;

        var dirt = Obj("DirtParticles", truck);
        // The Mud, Dust and Splash particle objects start inactive; Exhaust is active at the rear,
        // z -2.5, half the box length back.
        Obj("Mud", dirt, active: false).Add<ParticleSystem>();
        Obj("Dust", dirt, active: false).Add<ParticleSystem>();
        Obj("Splash", dirt, active: false).Add<ParticleSystem>();
        Obj("Exhaust", truck, 0, 1, -2.5f).Add<ParticleSystem>();

        var crane = Obj("Crane", truck);
        // The crane chain: Base, 2 up and 2 back, holds PartFirst, which holds PartSecond;
        // HookBase sits 4 forward on PartSecond and carries the Hook, whose children are the
        // trigger tip and AnchorHook with the solid TowCollider.
        var basePart = Obj("Base", crane, 0, 2, -2);
        var partFirst = Obj("PartFirst", basePart);
        var partSecond = Obj("PartSecond", partFirst);
        var hookBase = Obj("HookBase", partSecond, 0, 0, 4);
        var hook = Obj("Hook", hookBase);
        var hookMesh = hook.Add<MeshRenderer>();
        var tip = Obj("HookTip", hook);
        Box(tip, Vector3.zero, Vector3.one, true);
        var anchorHook = Obj("AnchorHook", hook);
        var towCollider = Box(Obj("TowCollider", anchorHook), Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
        var anchorDrive = Obj("AnchorDrive", crane, 0, 1, -3);
        // Far above the hook's whole reach, so the crane's push-away loop never starts.
        var regulator = Obj("Regulator", crane, 0, 30, 0);
        var cable = Obj("Cable", crane).Add<LineRenderer>();

        truck.Add<TowController>()
            .Set("towTip", tip.Add<Hook>())
            .Set("_towCollider", towCollider)
            .Set("AnchorHook", anchorHook)
            .Set("Hook", hookMesh)
            .Set("AnchorPostionDriveHook", anchorDrive);
        truck.Add<Manipulator>()
            .Set("basePart", basePart.transform)
            .Set("partFirst", partFirst.transform)
            .Set("partSecond", partSecond.transform)
            .Set("hook", hook.transform)
            .Set("hookBase", hookBase.transform)
            .Set("regulator", regulator.transform)
            .Set("partFisrtEvent", "CraneRotate")
            .Set("partSecondEvent", "CraneSlide")
            .Set("partThirdEvent", "HookMove")
            .Set("PART_MIN_POSITION", -5.5f)
            .Set("PART2_MAX_POSITION", 0f)
            .Set("cableLine", cable);
        truck.Add<PlayerAnimSounds>();
        return truck;
    }
}
