// The host's part: the game's three scenes built in code, with the objects, tags, names and
// inspector values that the scripts look up or hold, and the buttons and screen of the start.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine.Load runs each builder below while its building flag is set, and Awaken skips every
/// object during that time; once the builder returns, Load awakens the root objects the builder
/// made.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These are the same strings that MainMenu.Play, PopUps_Script.PlayAgain and
    /// PopUps_Script.Home pass to SceneManager.LoadScene, and Program loads Splash first.
    /// </summary>
    public static void Register()
    {
        Engine.Register("Splash", Splash);
        Engine.Register("MainMenu", Menu);
        Engine.Register("GP_Scene", Gameplay);
    }

    /// <summary>
    /// x and y are set as localPosition after parenting, so they are offsets from the parent, or
    /// world coordinates for a root. A null tag keeps the default tag, and active is applied last,
    /// after placement.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, bool active = true, string tag = null)
    {
        GameObject g = new GameObject(name);
        g.tag = tag ?? g.tag;
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// The Text sits on its own child object called name, with Make's default tag and position.
    /// </summary>
    static Text Label(string name, GameObject parent) => Make(name, parent).AddComponent<Text>();

    /// <summary>
    /// Adds, in order, a Collider2D with the given radius and trigger flag, a Rigidbody2D of the
    /// given type, and then the script T. T is returned so the caller can set its fields. Engine's
    /// physics reports an overlap only when at least one of the pair is a trigger, so a non-trigger
    /// body still meets trigger ones.
    /// </summary>
    static T Body<T>(GameObject g, float radius, RigidbodyType2D type = RigidbodyType2D.Kinematic, bool trigger = true) where T : Component, new()
    {
        Collider2D col = g.AddComponent<Collider2D>();
        col.radius = radius;
        col.isTrigger = trigger;
        g.AddComponent<Rigidbody2D>().bodyType = type;
        return g.AddComponent<T>();
    }

    // The first scene: ads, the persistent GameManager object and the logo.
    static void Splash()
    {
        // DMAD is a root and RemoteAds a child of it. Awaken wakes a root's scripts before its
        // children's, so DMAD's Awake has already run when RemoteAds.Awake writes
        // DMAD.Instance.LoadingObject.
        GameObject adsObject = Make("DMAD");
        DMAD ads = adsObject.AddComponent<DMAD>();
        ads.gPAppId = "app-id";
        ads.gPBannerID = "banner-id";
        ads.gPInterstitialID = "interstitial-id";
        ads.gPCrossPromoID = "crosspromo-id";
        ads.gPRewardedID = "rewarded-id";
        ads.bundleIdentifier = "com.example.nails";
        GameObject remote = Make("RemoteAds", adsObject);
        // The loading panel starts inactive until ShowLoading turns it on.
        remote.AddComponent<RemoteAds>().LoadingPanel = Make("Loading", remote, active: false);

        // GameManager shares its root with DontDestoryObject. Menu and Gameplay read
        // GameManager.Instance through both ChangeNailImage methods, so those scenes expect Splash
        // to have been loaded earlier in the run.
        GameObject manager = Make("GameManager");
        manager.AddComponent<GameManager>();
        manager.AddComponent<DontDestoryObject>();
        manager.AddComponent<AudioSource>();

        GameObject logo = Make("Logo");
        logo.AddComponent<Image>().sprite = new Sprite("logo");
        FadeInOut fade = logo.AddComponent<FadeInOut>();
        fade.FadingIn = true;
        fade.alphaRate = 0.02f;
        Make("Splash").AddComponent<SplashStory>();
    }

    static void Menu()
    {
        // IAPModel.GiveReward, outside GP_Scene, finds the GameController tag and takes MainMenu
        // from that object to add a pack's trophies, so the tag and the script must stay together.
        GameObject controller = Make("GameController", tag: "GameController");
        MainMenu menu = controller.AddComponent<MainMenu>();
        menu.TrophiesText = Label("Trophies", controller);
        menu.NailImage = Make("SelectedNail", controller).AddComponent<Image>();
        // The store's button is named StoreRemoveAdsBtn, so a click by name reaches the right one.
        // CheckPurchased_NoAds hides this one when HideAds is nonzero.
        menu.RemoveAdsBtn = Make("RemoveAdsBtn", controller);
        // Each scene builds its own trophy prefab, and generateTrophies copies it under the
        // controller.
        menu.TrophieEffect = TrophyEffect();

        moveTo title = Make("Title", controller).AddComponent<moveTo>();
        title.setCustomStartingPosition = true;
        title.CustomYPos = 8;
        title.MoveToFlag = true;
        title.yPos = 4;
        title.time = 0.5f;
        moveTo cloud = Make("Cloud", controller, 0, 6).AddComponent<moveTo>();
        cloud.MoveByFlagInLoop = cloud.freezYpos = true;
        cloud.xPos = 2;
        cloud.time = 3;
        GameObject play = Make("PlayBtn", controller);
        play.AddComponent<Image>();
        FadeInOutNew pulse = play.AddComponent<FadeInOutNew>();
        pulse.alphaRate = 0.02f;
        pulse.alphaRate_Target = 0.4f;
        Make("Rays", controller).AddComponent<RotatRight>().time = 3;
        Make("Gear", controller).AddComponent<RotatLeft>();
        RotateTo arrow = Make("Arrow", controller).AddComponent<RotateTo>();
        arrow.RotateBy_Flag = arrow.callFuncOnEnd = true;
        arrow.RotationDegree = 90;
        arrow.time = 1;
        arrow.targetObject = arrow.gameObject;
        arrow.targetFunction = "OnEnable";

        Shared();
        GameObject gift = Make("HourlyReward");
        Label("RewTimer", gift);
        Make("ReadyGift", gift);
        Make("DailyGift", gift).AddComponent<Image>();
        RotateTo box = Make("GiftBox", gift).AddComponent<RotateTo>();
        box.RotateTo_Flag = true;
        box.RotationDegree = 20;
        box.time = 0.5f;
        gift.AddComponent<HourlyReward>().Dailyreward_Amount = 20;
    }

    // What both MainMenu and GP_Scene hold: the nail store, the video reward, purchases and settings.
    static void Shared()
    {
        // WatchVidReward finds the NailStore tag and reads Store.AllNailImages from this object;
        // IAPModel sits on the same object.
        GameObject storeObject = Make("NailStore", tag: "NailStore");
        GameObject panel = Make("StorePanel", storeObject, 0, 0, false);
        Store store = storeObject.AddComponent<Store>();
        // The array is read at index PackId - 1, so pack 1 gives 100 trophies and pack 6 gives
        // 5000.
        storeObject.AddComponent<IAPModel>().PackTrophies = new[] { 100, 250, 500, 1000, 2500, 5000 };
        // This makes six store nails, placed at x = 0 to 5 under the panel. Nail 0 costs nothing
        // and is the only one built as unlocked: its own Image is enabled, its Lock is inactive
        // and its sprite child is active. Nails 1 to 5 are built the other way round.
        int[] prices = { 0, 100, 200, 300, 500, 500 };
        store.AllNailImages = new GameObject[prices.Length];
        for (int i = 0; i < prices.Length; i++)
        {
            GameObject nail = store.AllNailImages[i] = Make("StoreNail" + i, panel, i);
            ItemDetails_Script item = nail.AddComponent<ItemDetails_Script>();
            item.id = i;
            item.price = prices[i];
            // Nails 4 and 5 are the video rewards. WatchVidReward walks AllNailImages in order and
            // unlocks the first reward nail whose UnLocked_Nail pref is not 1. With no prefs, the
            // first video gives nail 4, the second gives nail 5, and later videos unlock nothing.
            item.isPlayReward = i >= 4;
            nail.AddComponent<Image>().enabled = i == 0;
            Make("Lock", nail, active: i != 0);
            Make("Image", nail, active: i == 0).AddComponent<Image>().sprite = new Sprite("nail" + i);
        }
        store.NotEnoughTrophies = Make("NotEnoughTrophies", panel, active: false);
        store.nailWhite = Make("nailWhite", panel, active: false);
        store.RemoveAdsBtn = Make("StoreRemoveAdsBtn", panel);
        store.RV_Un_Disable = Make("RV_Un_Disable", panel);
        store.RV_Cups_Disable = Make("RV_Cups_Disable", storeObject);
        moveToNew slide = panel.AddComponent<moveToNew>();
        slide.setCustomStartingPosition = slide.MoveToFlag = slide.callFuncOnEnd = true;
        slide.CustomYPos = -10;
        slide.time = 0.3f;
        slide.targetObject = storeObject;
        slide.targetFunction = "DisableRvBtn";

        Make("VidRew", tag: "VidRew").AddComponent<WatchVidReward>();
        Make("IAPManager").AddComponent<IAPManager>();

        // The settings panel starts inactive at y -10. Of each on/off button pair, MusicOn,
        // VibrationOff and LeftHandOff start visible.
        GameObject settingsObject = Make("Settings", null, 0, -10, false);
        GP_Settings_Script settings = settingsObject.AddComponent<GP_Settings_Script>();
        settings.MusicOffBtn = Make("MusicOffBtn", settingsObject, active: false);
        settings.MusicOnBtn = Make("MusicOnBtn", settingsObject);
        settings.VibrationOffBtn = Make("VibrationOffBtn", settingsObject);
        settings.VibrationOnBtn = Make("VibrationOnBtn", settingsObject, active: false);
        settings.LeftHandOffBtn = Make("LeftHandOffBtn", settingsObject);
        settings.LeftHandOnBtn = Make("LeftHandOnBtn", settingsObject, active: false);
        settings.Fb_Btn = Make("Fb_Btn", settingsObject);
        Make("Reward", settings.Fb_Btn);
        settings.YT_Btn = Make("YT_Btn", settingsObject);
        Make("Reward", settings.YT_Btn);
        NETmoveTo slideIn = settingsObject.AddComponent<NETmoveTo>();
        slideIn.delayTime = 0.1f;
        slideIn.time = 0.3f;
    }

    // Pops a trophy up, then it falls.
    static GameObject TrophyEffect()
    {
        // Engine.Prefab marks the object as an asset, so Engine.Find skips it and only its copies
        // take part in play.
        GameObject effect = Engine.Prefab("TrophieEffect");
        effect.AddComponent<Image>();
        effect.AddComponent<Animator>();
        Body<TrophieParticle_Script>(effect, 0.2f).Nailspeed = 300;
        return effect;
    }

    static void Gameplay()
    {
        // PopUps_Script.ResumeWith_RV finds this tag and takes GP_Script from the object.
        GameObject controller = Make("GameController", tag: "GameController");
        GP_Script gp = controller.AddComponent<GP_Script>();
        // Eight entries make eight levels. GP_Script.Awake clamps the saved Level into 1..8, so a
        // saved 0 plays level 1 and a saved 12 plays level 8. The counts run from 0 stuck nails up
        // to 10, which fills all ten rim slots built below.
        gp.No_Fixed_Nails = new[] { 0, 2, 3, 4, 5, 6, 8, 10 };
        // This is the number of nails left in a round. CreateNewNail shows it in LevelText and
        // completes the level once it reaches 0.
        gp.targetNails = 5;
        gp.LevelText = Label("Level", controller);
        gp.DroppingNailsParent = Make("DroppingNails");
        // CreateNewNail copies this prefab under the controller. A copy keeps its local place, so
        // each new nail waits at y -3, below the ball at y 2.
        gp.Nail = Engine.Prefab("Nail");
        gp.Nail.tag = "nail";
        gp.Nail.transform.localPosition = new Vector3(0, -3, 0);
        gp.Nail.AddComponent<Image>();
        // The body is dynamic and not a trigger, and gravityScale 0 means Engine's physics adds no
        // fall. The nail therefore moves only by the velocity it is given, and it still meets the
        // trigger colliders of the rim, the ball and the Destroyer.
        Nail_Script nail = Body<Nail_Script>(gp.Nail, 0.1f, RigidbodyType2D.Dynamic, false);
        nail.GetComponent<Rigidbody2D>().gravityScale = 0;
        nail.Nailspeed = 20;
        nail.TrophieThrust = 300;
        // A stuck nail: placed at the bottom of the ball, where a shot nail meets it.
        gp.Fixed_Nail = Engine.Prefab("FixedNail");
        gp.Fixed_Nail.tag = "fixedNail";
        gp.Fixed_Nail.transform.localPosition = new Vector3(0, 0.7f, 0);
        Collider2D stuck = gp.Fixed_Nail.AddComponent<Collider2D>();
        stuck.radius = 0.25f;
        stuck.isTrigger = true;

        // The ball sits at y 2 with a kinematic trigger of radius 1, and the rim objects sit 1.3
        // from its centre, just outside that circle.
        GameObject ball = gp.Ball = Make("Ball", null, 0, 2);
        TestBall_Script testBall = Body<TestBall_Script>(ball, 1);
        ball.AddComponent<AudioSource>();
        RotatePP spin = ball.AddComponent<RotatePP>();
        spin.rotation_Degree = 360;
        spin.time = 4;
        Make("BallFace", ball).AddComponent<Image>();
        gp.HitParticle = Make("HitParticle", ball, active: false);
        // Ten stuck-nail slots and five trophies are built, all inactive, and stored in
        // TestBall_Script's two arrays by index.
        testBall.Fixed_Nails = new GameObject[10];
        testBall.Trophies = new GameObject[5];
        for (int i = 0; i < 15; i++)
        {
            // On the rim: slot 0 at the bottom, then every 36 degrees; trophies between nails.
            double angle = i < 10 ? i * Math.PI / 5 : (2 * (i - 10) + 0.5) * Math.PI / 5;
            // Worked example: i = 0 gives (0, -1.3), the bottom slot, and i = 1 sits 36 degrees
            // round. Trophy 0 (i = 10) is at 0.5 × 36 = 18 degrees, and trophy 1 is at 2.5 × 36 =
            // 90 degrees, which is (1.3, 0).
            GameObject rim = Make(i < 10 ? "FixedNail" + i : "Trophie" + (i - 10), ball, (float)(1.3 * Math.Sin(angle)), (float)(-1.3 * Math.Cos(angle)), false, i < 10 ? "fixedNail" : "Trophie");
            Collider2D col = rim.AddComponent<Collider2D>();
            col.radius = 0.25f;
            col.isTrigger = true;
            if (i < 10)
                testBall.Fixed_Nails[i] = rim;
            else
            {
                testBall.Trophies[i - 10] = rim;
                // Of the rim objects, only the trophies get a Rigidbody2D.
                rim.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            }
        }
        // Four pieces are placed at the ball's spot, turned 0, 90, 180 and 270 degrees.
        // GP_Script.LevelComplete hides Ball and shows this parent.
        gp.BallPieces = Make("BallPieces", null, 0, 2, false);
        for (int i = 0; i < 4; i++)
        {
            GameObject piece = Make("Piece" + i, gp.BallPieces);
            piece.transform.eulerAngles = new Vector3(0, 0, 90 * i);
            Body<Experiment_Script>(piece, 0.3f).moveForce = 5;
        }
        // This is a static trigger of radius 10000 centred at y -10010, so its top edge is at y
        // -10. A body that drops below about y -10 near x 0 enters it.
        Body<Destroyer_Script>(Make("Destroyer", null, 0, -10010), 10000, RigidbodyType2D.Static);

        // GP_Script.Start and IAPModel, while in GP_Scene, find PopUps_Script through this tag.
        GameObject popUpsObject = Make("AllPopUps", tag: "AllPopUps");
        PopUps_Script popUps = popUpsObject.AddComponent<PopUps_Script>();
        popUpsObject.AddComponent<Lives_Script>();
        popUps.TrophiesText = Label("Trophies", popUpsObject);
        popUps.TrophieEffect = TrophyEffect();
        popUps.RemoveAdsBtn = Make("RemoveAdsBtn", popUpsObject);
        // One game-over object serves both scripts: GP_Script.EndNail shows it and
        // PopUps_Script.ResumeWith_RV hides it.
        popUps.GameOverPanel = gp.GameOverPanel = Make("GameOver", popUpsObject, active: false);
        moveToNew drop = gp.GameOverPanel.AddComponent<moveToNew>();
        drop.setCustomStartingPosition = drop.MoveToFlag = drop.freezXpos = true;
        drop.CustomYPos = 10;
        drop.time = 0.3f;
        GameObject complete = gp.LevelCompletePanel = Make("LevelComplete", popUpsObject, active: false);
        GameObject flash = Make("Flash", complete);
        flash.AddComponent<Image>();
        FadeOut fade = flash.AddComponent<FadeOut>();
        fade.FadingOut = true;
        fade.alphaRate = 0.05f;
        Make("XpBar", complete).AddComponent<XpAdd_Script>();
        popUps.IAP_Dialog = Make("IAP_Dialog", popUpsObject, active: false);
        popUps.Congrats_IAP_Dialog = Make("Congrats_IAP_Dialog", popUpsObject, active: false);
        // The offer buttons are matched by name. RV starts shown, and ShowRandomBtn("RV") hides it
        // and shows either Pack or Life, picked at random from the other two.
        popUps.OfferBtns = new[] { Make("RV", popUpsObject), Make("Pack", popUpsObject, active: false), Make("Life", popUpsObject, active: false) };
        Shared();
    }

    /// <summary>Presses the button wired to method (with its argument) on the object named objectName.</summary>
    public static void Click(string objectName, string method, string arg)
    {
        // Find prefers an active object with that name over an inactive one and never returns a
        // prefab.
        GameObject target = Engine.Find(objectName);
        if (target == null)
        {
            Console.WriteLine("no object named " + objectName);
            return;
        }
        // SetActive is handled here directly: the word true activates the object, and any other
        // argument, or none, deactivates it.
        if (method == "SetActive")
            target.SetActive(arg == "true");
        else
        {
            // The object's MonoBehaviours are searched in order, and the first public method of
            // that name wins. It must take no parameter when no argument was given, or exactly one
            // parameter when one was.
            var handler = target.GetComponents<MonoBehaviour>()
                .Select(c => (c, m: c.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1))))
                .FirstOrDefault(h => h.m != null);
            if (handler.m == null)
            {
                Console.WriteLine("no button " + method + " on " + objectName);
                return;
            }
            Type type = arg == null ? null : handler.m.GetParameters()[0].ParameterType;
            // A GameObject parameter gets the scene object with that name, and other types get
            // Convert.ChangeType of the text. For example, click AllPopUps ShowRandomBtn RV passes
            // the string RV.
            object value = type == typeof(GameObject) ? Engine.Find(arg) : type == null ? null : Convert.ChangeType(arg, type);
            // An exception thrown by the handler is logged the same way Engine logs script errors,
            // and play goes on.
            try { handler.m.Invoke(handler.c, type == null ? null : new[] { value }); }
            catch (TargetInvocationException e) { Engine.LogException(e.InnerException); }
        }
        // One frame runs after the press, so newly active scripts get Start and a load queued with
        // Engine.LoadLater takes effect.
        Engine.Step();
    }

    /// <summary>Prints the screen: each active object, with the text of a Text and the sprite of an Image.</summary>
    public static void Look()
    {
        // Only root objects are listed here, because Show walks down through their children
        // itself.
        Console.WriteLine("[" + Application.loadedLevelName + "]");
        foreach (GameObject g in Engine.ActiveObjects().Where(g => g.transform.parent == null))
            Show(g, "");
    }

    static void Show(GameObject g, string indent)
    {
        Text text = g.GetComponent<Text>();
        Image image = g.GetComponent<Image>();
        // For example, the gameplay label prints Level: Level 1  Nails 5. An Image adds its sprite
        // name only when it is enabled and has a sprite.
        Console.WriteLine(indent + g.name + (text ? ": " + text.text : "") + (image && image.enabled && image.sprite ? " [" + image.sprite.name + "]" : ""));
        // Children are walked only if they are active themselves; under an active parent that
        // means active in the hierarchy. An inactive branch, such as the closed StorePanel,
        // therefore prints nothing.
        for (int i = 0; i < g.transform.childCount; i++)
            if (g.transform.GetChild(i).gameObject.activeSelf)
                Show(g.transform.GetChild(i).gameObject, indent + "  ");
    }
}
