/*
 * Builds the Menu scene in code: a level-pack picker, a garage with one card per car type, an
 * upgrade screen and two link buttons. Each pack's button is wired through persistent listeners.
 * The garage receives its card list and the UpgradeController, and MenuController receives the
 * garage. Prefabs.Register has to run first, because every LevelPackMenu takes Prefabs.LevelButton
 * as its button prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The "Menu" scene: level packs and their level lists, the garage and the upgrade screen.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        Obj("PlayerData").Add<PlayerData>();
        var loading = Obj("Loading").Add<Loading>();
        loading.Back = Obj("Back", loading.gameObject, active: false);
        var mainCamera = Obj("MainCamera");
        mainCamera.tag = "MainCamera";
        mainCamera.Add<Camera>();
        // The garage camera starts inactive and goes to the UpgradeController as
        // _cameraGameObject, while MainCamera goes in as _mainCamera.
        var garageCamera = Obj("GarageCamera", active: false);
        garageCamera.Add<Camera>();

        var packs = Obj("Packs");
        for (int pack = 0; pack < 3; pack++)
        {
            // Three pack menus, LevelPack0 to LevelPack2, all inactive, each given its own packId.
            var menu = Obj("LevelPack" + pack, active: false).Add<LevelPackMenu>();
            menu.packId = pack;
            menu.levelButtons = new List<GameObject>();
            menu.levelButtonPrefab = Prefabs.LevelButton;
            menu.levelButtonParent = Obj("Content", menu.gameObject).transform;
            // Each pack gets a single cover sprite named Cover.
            menu.levelCovers = new List<Sprite> { new Sprite { name = "Cover" } };
            // Each pack button gets three listeners, added in this order: show its pack menu, call
            // ShowLevels on it, then hide the Packs list that holds the button itself.
            var packButton = Btn("Pack" + pack, packs, menu.gameObject, "SetActive", true);
            packButton.onClick.AddPersistentListener(menu, "ShowLevels");
            packButton.onClick.AddPersistentListener(packs, "SetActive", false);
        }

        var garage = Obj("Garage", active: false).Add<GarageMenu>();
        garage.MoneyText = Label("Money", garage.gameObject);
        var upgrade = Upgrade(mainCamera, garageCamera, loading.Back);
        var cards = new List<ButtonCar>();
        // One card per CarType value, in the order Enum.GetValues returns them.
        foreach (CarType type in System.Enum.GetValues(typeof(CarType)))
        {
            cards.Add(Card(type, garage.gameObject));
        }
        // Both fields are private to GarageMenu, hence Set.
        garage.Set("upgradeController", upgrade).Set("carButtons", cards);
        Obj("MenuController").Add<MenuController>().Set("garageMenu", garage);

        var freeGames = Obj("FreeGames").Add<URLButton>();
        Btn("Button", freeGames.gameObject, freeGames, "FreeGamesBtn");
        var rateUs = Obj("RateUs").Add<URLButton>();
        Btn("Button", rateUs.gameObject, rateUs, "RateUs");
    }

    static ButtonCar Card(CarType type, GameObject garage)
    {
        var card = Obj(type.ToString(), garage);
        var stats = new List<GuiCharacteristicsInfo>();
        // Three stat lines, each with a Name and a Count label.
        foreach (var stat in new[] { "Engine", "Brakes", "Tires" })
        {
            var line = Obj(stat, card);
            stats.Add(new GuiCharacteristicsInfo { NameCharacteristicsText = Label("Name", line), CountText = Label("Count", line) });
        }
        return card.Add<ButtonCar>()
            .Set("buyCarButton", Btn("Buy", card, "BUY"))
            .Set("UseCarButton", Btn("Use", card, "USE"))
            .Set("SecondUseCarButton", Btn("Upgrade", card, "UPGRADE"))
            .Set("carType", type)
            .Set("NameCarText", Label("Name", card))
            .Set("CostCarText", Label("Cost", card))
            .Set("SelectedCar", Obj("Selected", card).Add<Image>())
            .Set("listCharacteristics", stats)
            .Set("NameCharacteristics", new List<string> { "ENGINE", "BRAKES", "TIRES" });
    }

    static UpgradeController Upgrade(GameObject mainCamera, GameObject garageCamera, GameObject loadingBack)
    {
        var upgrade = Obj("Upgrade", active: false);
        var rows = new List<ButtonUpdate>();
        // One row per upgrade: engine, brake and steer.
        foreach (var row in new[] { UpgradeType.engine, UpgradeType.brake, UpgradeType.steer })
        {
            var go = Obj(row.ToString(), upgrade);
            rows.Add(go.Add<ButtonUpdate>()
                .Set("buttonUseUpdate", go.Add<Button>())
                .Set("stateUpgradeImage", Obj("Bar", go).Add<Image>())
                .Set("NameUpgrade", Label("Name", go))
                .Set("CurrentStatText", Label("Stat", go))
                .Set("useUpdateColor", Color.green)
                .Set("notusedUpdateColor", Color.white)
                .Set("upgradeType", row));
        }
        var garageCars = Obj("GarageCars");
        var carViews = new List<CarView>();
        foreach (CarType type in System.Enum.GetValues(typeof(CarType)))
        {
            // One CarView per car type under GarageCars, each showing its own object.
            var view = Obj(type.ToString(), garageCars).Add<CarView>();
            view.type = type;
            view.view = view.gameObject;
            carViews.Add(view);
        }
        return upgrade.Add<UpgradeController>()
            .Set("_cameraGameObject", garageCamera)
            .Set("_mainCamera", mainCamera)
            .Set("_carList", carViews)
            .Set("_buttonsUpgrade", rows)
            .Set("_garageCars", garageCars.transform)
            .Set("_moneyText", Label("Money", upgrade))
            .Set("_infoUpgradeText", Label("Info", upgrade))
            .Set("_infoCountUpgradeText", Label("Gain", upgrade))
            .Set("_goldUpgradeText", Label("Price", upgrade))
            .Set("_updateButton", Btn("UpgradeButton", upgrade, "UPGRADE"))
            .Set("_startGameButton", Btn("Start", upgrade, "START"))
            .Set("_loadingBack", loadingBack);
    }
}
