// The game's scenes, built in code: which objects exist, which scripts sit on them, how their fields
// are linked and which button calls which handler. Art and sound are blank named placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Build(int level)
    {
        if (level == 0)
            MainMenu();
        else if (level == 1)
            Shop();
        else if (level == 2)
            ThemeSelection();
    }

    static void MainMenu()
    {
        var music = Make("Music");
        music.AddComponent<AudioSource>().clip = new AudioClip { name = "MenuMusic" };
        music.AddComponent<DoNDestroy>();
        music.AddComponent<GoogleAnalytics>();

        var menu = Make("Menu");
        var functions = Script<MainMenuFunctions>(menu);
        functions.Click = menu.AddComponent<AudioSource>();
        functions.InfoObj = Make("InfoObj", menu, false);
        MakeButton("InfoClose", functions.InfoObj, functions.InfoCloseMethod);
        functions.MedalsObj = Make("MedalsObj", menu, false);
        var medals = functions.MedalsObj.AddComponent<MedalsCounter>();
        medals.GBadgeTxt = MakeText("GoldMedals", functions.MedalsObj);
        medals.SBadgeTxt = MakeText("SilverMedals", functions.MedalsObj);
        medals.BBadgeTxt = MakeText("BronzeMedals", functions.MedalsObj);
        MakeButton("MedalsClose", functions.MedalsObj, functions.MedalsCloseMethod);
        functions.QuitObj = Make("QuitObj", menu, false);
        MakeButton("Quit", functions.QuitObj, functions.Quit);
        MakeButton("QuitClose", functions.QuitObj, functions.QuitCloseMethod);
        functions.LoadImg = Make("LoadImg", menu, false);
        functions.FreeCoins = MakeButton("FreeCoins", menu, () => functions.ShowUnityAd()).gameObject;
        functions.FreeCoins.SetActive(false);
        var sound = Make("Sound", menu);
        functions.SoundBtn = sound.AddComponent<Image>();
        sound.AddComponent<Button>().onClick = functions.SoundToggle;
        MakeButton("Play", menu, functions.BallsSelection).gameObject.AddComponent<ButtonAnim>();
        MakeButton("Info", menu, functions.Info);
        MakeButton("Medals", menu, functions.Medals);
        MakeButton("RateUs", menu, functions.RateUs);
        MakeButton("MoreGames", menu, functions.MoreGames);
    }

    static void Shop()
    {
        var carousel = Make("Carousel");
        carousel.AddComponent<Animation>();
        carousel.AddComponent<AudioSource>();
        var shop = Script<BallsSelection>(carousel);
        shop.PreviousBtn = MakeButton("Previous", carousel, shop.PreviousAnim);
        shop.NextBtn = MakeButton("Next", carousel, shop.NextAnim);
        shop.BuyButton = MakeButton("Buy", carousel, shop.BuyBall);
        shop.SelectButton = MakeButton("Select", carousel, shop.SelectBall);
        MakeButton("Back", carousel, shop.MainMenu);
        MakeButton("FreeCoins", carousel, () => shop.ShowUnityAd());
        shop.CoinsText = MakeText("Coins", carousel);
        shop.PricePanel = Make("PricePanel", carousel);
        shop.BallPrice = MakeText("Price", shop.PricePanel);
        shop.CharText = MakeText("Power", carousel);
        shop.NotEnoughMoney = Make("NotEnoughMoney", carousel, false);
        MakeButton("Close", shop.NotEnoughMoney, () => shop.NotEnoughMoney.SetActive(false));
        shop.LoadImage = Make("LoadImage", carousel, false);

        var store = Make("Store");
        store.AddComponent<Purchaser>();
        var iap = store.AddComponent<IAPManager>();
        MakeButton("Coins100", store, iap.COINS100);
        MakeButton("Coins250", store, iap.COINS250);
        MakeButton("Coins500", store, iap.COINS500);
        MakeButton("Coins1000", store, iap.COINS1000);
        MakeButton("Coins5000", store, iap.COINS5000);
        MakeButton("NoAds", store, iap.NoAds);
    }

    static void ThemeSelection()
    {
        var functions = Functions();
        var ui = functions.gameObject;
        MakeButton("Day", ui, functions.DayLevel);
        MakeButton("SunShine", ui, functions.SunShineLevel);
        MakeButton("Night", ui, functions.NightLevel);
        MakeButton("Cartooni", ui, functions.CartooniLevel);
        MakeButton("Snow", ui, functions.SnowLevel);
        MakeButton("Rainy", ui, functions.RainyLevel);
        MakeButton("Fantasy", ui, functions.FanstasyLevel);
        MakeButton("Balls", ui, functions.BallsMenu);
    }

    static UIFUNCTIONS Functions()
    {
        var ui = Make("UI");
        var functions = Script<UIFUNCTIONS>(ui);
        functions.LoadImg = Make("LoadImg", ui, false);
        return functions;
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var obj = new GameObject(name);
        if (parent != null)
            obj.transform.parent = parent.transform;
        obj.SetActive(active);
        return obj;
    }

    static Button MakeButton(string name, GameObject parent, Action onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        button.onClick = onClick;
        return button;
    }

    static Text MakeText(string name, GameObject parent, bool active = true) => Make(name, parent, active).AddComponent<Text>();

    // Adds a script and gives each of its empty clip, sound, sprite and texture fields a blank placeholder named after the field.
    static T Script<T>(GameObject obj) where T : MonoBehaviour, new()
    {
        var script = obj.AddComponent<T>();
        var art = new[] { typeof(AnimationClip), typeof(AudioClip), typeof(Sprite), typeof(Texture) };
        foreach (var field in typeof(T).GetFields().Where(f => art.Contains(f.FieldType) && f.GetValue(script) == null))
        {
            var placeholder = (UnityEngine.Object)Activator.CreateInstance(field.FieldType);
            placeholder.name = field.Name;
            field.SetValue(script, placeholder);
        }
        return script;
    }
}
