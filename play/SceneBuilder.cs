/*
 * Each builder makes RectTransform children through Node and its wrappers Label, Picture, Button
 * and Skeleton, and stores them in the components' public fields, or in private ones through
 * SetField by reflection. BuildGame creates the UIReady and MainGame components first, so the ads
 * object and the later builders can reference both before their subtrees exist. Panels come from
 * Panel<T> and start closed. Templates for cloning and pooling sit under a "prefabs" node that
 * stays inactive. BuildPools makes a second, separate root that shares only the helpers.
 */
using System;
using System.Reflection;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene a Unity editor would hold: the objects the scripts look up, named as
/// they look them up, with inspector values in their fields and listeners on the buttons. Art is
/// blank: sprites and clips are names and sizes, skeletons hold animation names and durations.
/// Everything is built under an inactive root and wired before the root wakes.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// Sizes every per-weapon array and list built here: carousel items, task cards, shop items,
    /// gun and copy objects, loop and fire clips, icons and bullet sprites. UmengSdk._gunName must
    /// hold at least this many names, or BuildShop fails at its first missing index.
    /// </summary>
    public const int Guns = 33;

    /// <summary>The game's scene; its root is transform.root of every object.</summary>
    public static GameObject BuildGame()
    {
        var root = new GameObject("Game", typeof(RectTransform));
        // Kept inactive until every field and listener below is set; it is switched on only at the
        // end of BuildGame.
        root.SetActive(false);
        Transform r = root.transform;

        SoundMgr sound = BuildSound(root);
        root.AddComponent<MoreMountains.NiceVibrations.NiceVibrationsDemoManager>();
        // Stays inactive after the root wakes, so the tile, obstacles, shell and bullets under it
        // never show as they are.
        GameObject prefabs = Node(r, "prefabs");
        prefabs.SetActive(false);

        // Created before any other builder runs, because BuildAds, the task of wiring the panels
        // and the listeners in BuildReady and BuildMainGame all need these two references.
        var ready = Node(r, "readybg").AddComponent<UIReady>();
        var mainGame = Node(r, "game").AddComponent<MainGame>();
        TotalAdsSdkManager ads = BuildAds(r, ready, mainGame);
        ready.adsSDKMgr = ads;
        ready.mainGame = mainGame;
        ready.taskUI = BuildTasks(r);
        ready.achievementUI = BuildAchievements(r);
        ready.shopUI = BuildShop(r);
        ready.setUI = BuildSettings(r);
        // Takes the prefabs node because the daily tile it builds is a template kept out of the
        // running scene.
        ready.everydayLoginUI = BuildLogin(r, prefabs.transform);
        BuildReady(ready);
        BuildPool(r, prefabs.transform, mainGame);
        BuildMainGame(mainGame, ready);

        // Nodes that were deactivated on their own stay inactive now: prefabs, every panel, the
        // gift dialog, the game and its closed dialogs.
        root.SetActive(true);
        return root;
    }

    static SoundMgr BuildSound(GameObject root)
    {
        // Six AudioSource components go onto the root itself, next to the SoundMgr added after
        // them.
        for (int i = 0; i < 6; i++)
        {
            root.AddComponent<AudioSource>();
        }
        SoundMgr sound = root.AddComponent<SoundMgr>();
        sound.playClip = new AudioClip("play");
        sound.dankeClip = new AudioClip("danke");
        sound.uichangeClip = new AudioClip("uichange");
        sound.getCoinClip = new AudioClip("getcoin");
        sound.getSpeedupClip = new AudioClip("speedup");
        sound.getbombClip = new AudioClip("bomb");
        sound.zidanClip = Clips("zidan", 3);
        // Loop and fire clips are indexed by weapon, named prefix plus index, so weapon 32 gets
        // "gunloop32" and "gunfire32".
        sound.gunloopClip = Clips("gunloop", Guns);
        sound.gunfireClip = Clips("gunfire", Guns);
        sound.gun5FireClip = Clips("gun5fire", 3);
        sound.gun16FireClip = Clips("gun16fire", 2);
        return sound;
    }

    static TotalAdsSdkManager BuildAds(Transform r, UIReady ready, MainGame mainGame)
    {
        GameObject obj = Node(r, "ads");
        var ads = obj.AddComponent<TotalAdsSdkManager>();
        obj.AddComponent<UIFocus>();
        var umeng = obj.AddComponent<UmengSdk>();
        umeng.appId = "YOUR_UMENG_APP_KEY";
        umeng.channelid = "default";
        // These four are private fields set by name; see SetField for what happens if a name stops
        // matching.
        SetField(ads, "_unityAdsSdk", obj.AddComponent<UnityAdsSdk>());
        SetField(ads, "_admobSdk", obj.AddComponent<AdmobSdk>());
        SetField(ads, "_reWardedVideoAd", obj.AddComponent<FacebookRewardedVideoAd>());
        SetField(ads, "_interstitialAd", obj.AddComponent<FacebookInterstitialAd>());
        ads.adjust = obj.AddComponent<com.adjust.sdk.Adjust>();
        obj.AddComponent<LoadTime>();
        ads.umengSDK = umeng;
        // The log label starts empty, and Host.Show lists only labels with some text, so it
        // appears on screen only once something writes to it.
        ads.adsLogText = Label(obj.transform, "log", "");
        ads.uiReady = ready;
        ads.mainGame = mainGame;
        return ads;
    }

    static void BuildReady(UIReady ready)
    {
        Transform t = ready.transform;
        ready.readyJinbiText = Label(t, "coin", "0");
        ready.readyBestScoreText = Label(t, "bestScore", "0");
        // The label is made a child of the button node, so its Host path is
        // "readybg/onlineBtn/text".
        ready.OnlineText = Label(Button(t, "onlineBtn", ready.OnlineJinbBtn).transform, "text", "");
        ready.finishAchievementCountText = Label(Button(t, "taskBtn", ready.TaskBtn).transform, "badge", "0");
        Button(t, "achievementBtn", ready.AchievementBtn);
        Button(t, "shopBtn", ready.ShopBtn);
        Button(t, "setBtn", ready.SetBtn);
        Button(t, "adsCoinBtn", ready.AdsJinbBtn);
        ready.gunName = Label(t, "gunName", "");
        ready.gunNameBg = Picture(t, "gunNameBg", null).gameObject;
        ready.gunNameBgSprite = Sprites("gunNameBg", 3);
        ready.gunBuySprite = Sprites("gunBuy", 2);
        // The lambdas capture ready and pass a fixed slot, 0 or 1, so both buy buttons share
        // GunBuy.
        ready.gunProBtn0 = Button(t, "buyBtn0", () => ready.GunBuy(0)).gameObject;
        ready.gunPropBtnText0 = Label(ready.gunProBtn0.transform, "text", "");
        ready.gunProBtnIcon0 = Picture(ready.gunProBtn0.transform, "icon", null).gameObject;
        ready.gunProBtn1 = Button(t, "buyBtn1", () => ready.GunBuy(1)).gameObject;
        ready.gunPropBtnText1 = Label(ready.gunProBtn1.transform, "text", "");
        ready.gunProBtnIcon1 = Picture(ready.gunProBtn1.transform, "icon", null).gameObject;
        ready.gunPlayBtn = Button(t, "playBtn", () => ready.PlayGameBtn()).gameObject;
        // A plain node with a label but no Button component, so Host.Click on
        // "readybg/loginGunBtn" fails with "no button on screen".
        ready.gunProBtn29 = Node(t, "loginGunBtn");
        Label(ready.gunProBtn29.transform, "text", "DAILY GIFT");
        ready.getGiftObj = Node(t, "giftDialog");
        Label(ready.getGiftObj.transform, "text", "Watch a video for a gift?");
        Button(ready.getGiftObj.transform, "ok", ready.OKGetGift);
        Button(ready.getGiftObj.transform, "cancel", ready.CancleGetGift);
        // Built open so its children can be added, then closed; Host lists it under
        // "readybg/giftDialog" once something opens it.
        ready.getGiftObj.SetActive(false);

        // The carousel: a first and a last child that are not weapons, one weapon every 175 units between.
        GameObject carousel = Node(t, "GunSelectShow");
        ready.posControl = carousel.AddComponent<PosCotrol>();
        // The "first" node is child 0, so weapon i is child i + 1 but is named i; Host finds it by
        // name, as in "readybg/GunSelectShow/3".
        Node(carousel.transform, "first", -175f);
        for (int i = 0; i < Guns; i++)
        {
            // The loop variable is copied so that each listener keeps its own index; lambdas
            // capturing i itself would all share one variable, which ends at Guns.
            int gun = i;
            // Weapon i sits at x = 175 * i: weapon 0 at 0, weapon 32 at 5600, between "first" at
            // -175 and "last" at 5775.
            GameObject item = Node(carousel.transform, i.ToString(), 175f * i, 0f, 160f, 160f);
            item.AddComponent<GunShow>();
            item.AddComponent<ScaleAutoZero>();
            // Named "gunAnim", so Skeleton adds a "danke" event to its "fire" animation; the three
            // skeletons below are children of it.
            Transform anim = Skeleton(item.transform, "gunAnim", GunShowAnimations(i)).transform;
            Skeleton(anim, "zidanAnim", ("ZiDan1", 0.2f), ("ZiDan2", 0.2f));
            Skeleton(anim, "dankeAnim", ("DanJia", 0.3f), ("DanJia2", 0.3f), ("start", 0.2f), ("xunhuan", 0.3f), ("end", 0.2f));
            Skeleton(anim, "yanAnim", ("fire", 0.2f), ("start", 0.2f), ("xunhuan", 0.3f), ("end", 0.2f));
            Particle(anim);
            // A down and an up always call ClickDown and ClickUp. A release within
            // LongPressSeconds also calls ClickGunItem. A hold of that long fires longPress once,
            // with no tap on release.
            var pointer = item.AddComponent<PointerHandlers>();
            pointer.down.AddListener(() => ready.posControl.ClickDown(gun));
            pointer.up.AddListener(() => ready.posControl.ClickUp(gun));
            pointer.tap.AddListener(() => ready.posControl.ClickGunItem(gun));
            // Both long-press listeners run on the same hold, ClickDownLong first and then
            // LongClick.
            pointer.longPress.AddListener(() => ready.posControl.ClickDownLong(gun));
            pointer.longPress.AddListener(() => ready.posControl.LongClick(gun));
        }
        Node(carousel.transform, "last", 175f * Guns);
    }

    /// <summary>Weapons that loop or throw shells in a loop have a start, xunhuan and end; every one fires with a "danke" event.</summary>
    static (string, float)[] GunShowAnimations(int gun)
    {
        // These eleven indices get seven animations and every other weapon gets four: gun 2 gets
        // start, xunhuan and end, gun 3 does not.
        bool loops = Array.IndexOf(new[] { 2, 4, 6, 10, 13, 14, 15, 17, 19, 25, 31 }, gun) >= 0;
        return loops
            ? new[] { ("fire", 0.3f), ("fire1", 0.3f), ("fire2", 0.3f), ("idle", 1f), ("start", 0.2f), ("xunhuan", 0.3f), ("end", 0.2f) }
            : new[] { ("fire", 0.3f), ("fire1", 0.3f), ("fire2", 0.3f), ("idle", 1f) };
    }

    static UITask BuildTasks(Transform r)
    {
        var ui = Panel<UITask>(r, "task");
        Transform t = ui.transform;
        ui.coinCount = Label(t, "coin", "0");
        Button(t, "close", ui.CloseUI);
        Sprite[] stars = Sprites("star", 2);
        Sprite[] icons = Sprites("gunIcon", Guns);
        // One card per weapon, stacked 300 units apart, so card 32 sits at y = -9600.
        ui.taskCards = new GunTaskCard[Guns];
        Transform cards = Node(t, "cards").transform;
        for (int i = 0; i < Guns; i++)
        {
            GameObject card = Node(cards, "card" + i, 0f, -300f * i);
            GunTaskCard c = ui.taskCards[i] = card.AddComponent<GunTaskCard>();
            c.awardGameObj = new GameObject[3];
            c.awardText = new Text[3];
            c.StarImage = new Image[9];
            var buttons = new Button[3];
            // Each card has three challenges with three stars each, kept in one flat array at
            // challenge * 3 + star: challenge 2, star 1 is entry 7.
            for (int challenge = 0; challenge < 3; challenge++)
            {
                // Built with no listener; the array goes into the card's private _taskButton
                // field.
                buttons[challenge] = Button(card.transform, "challenge" + challenge, null);
                Transform b = buttons[challenge].transform;
                c.awardGameObj[challenge] = Node(b, "award");
                c.awardText[challenge] = Label(c.awardGameObj[challenge].transform, "text", "");
                for (int star = 0; star < 3; star++)
                {
                    // All nine stars start with the first of the two star sprites.
                    c.StarImage[challenge * 3 + star] = Picture(b, "star" + star, stars[0]);
                }
            }
            c.Star = stars;
            c.TaskIcon = Picture(card.transform, "icon", null);
            c.GunSprite = icons;
            SetField(c, "_taskButton", buttons);
            SetField(c, "_lockIcon", new Sprite("lock", new Vector2(64f, 64f)));
            // _lock is an array holding a single node.
            SetField(c, "_lock", new[] { Node(card.transform, "lock") });
        }
        ui.PopUp = Node(t, "popup");
        ui.PopUpTitleText = Label(ui.PopUp.transform, "title", "");
        ui.PopUpDescription = Label(ui.PopUp.transform, "description", "");
        ui.PopUpStarImage = new[] { Picture(ui.PopUp.transform, "star0", stars[0]), Picture(ui.PopUp.transform, "star1", stars[0]), Picture(ui.PopUp.transform, "star2", stars[0]) };
        ui.PopUpButton = Button(ui.PopUp.transform, "play", null);
        // Closes only the popup; the task panel around it stays open.
        Button(ui.PopUp.transform, "close", () => ui.PopUp.SetActive(false));
        ui.PopUp.SetActive(false);
        return ui;
    }

    static UIAchievement BuildAchievements(Transform r)
    {
        // A count of its own, unrelated to Guns, for every array of this panel.
        const int count = 31;
        var ui = Panel<UIAchievement>(r, "achievement");
        Transform t = ui.transform;
        ui.CoinText = Label(t, "coin", "0");
        Button(t, "close", ui.CloseUI);
        ui.rectScroolRectTrans = (RectTransform)Node(t, "scroll").transform;
        ui.maskRectTrans = (RectTransform)Node(t, "mask").transform;
        ui.imageFinish = Sprites("achievementDone", count);
        ui.imageFinishNo = Sprites("achievementTodo", count);
        ui.fremeSprite = Sprites("frame", 4);
        ui.bgSprite = Sprites("bg", 4);
        ui.image = new Image[count];
        ui._button = new Button[count];
        ui.AchievementSlider = new Slider[count];
        ui.fremeImage = new Image[count];
        ui.bgImage = new Image[count];
        // The scroll node also serves as the parent of all 31 cards.
        Transform cards = ui.rectScroolRectTrans;
        for (int i = 0; i < count; i++)
        {
            // Every card is a Button without a listener, as is the popup's close button further
            // down.
            ui._button[i] = Button(cards, "card" + i, null);
            Transform card = ui._button[i].transform;
            ui.image[i] = Picture(card, "image", null);
            ui.fremeImage[i] = Picture(card, "frame", null);
            ui.bgImage[i] = Picture(card, "bg", null);
            ui.AchievementSlider[i] = Node(card, "slider").AddComponent<Slider>();
        }
        ui._popUp = Node(t, "popup");
        ui._popUpImage = Picture(ui._popUp.transform, "image", null);
        ui._popUpFreme = Picture(ui._popUp.transform, "frame", null);
        ui._popUpBg = Picture(ui._popUp.transform, "bg", null);
        ui._popUpText = Label(ui._popUp.transform, "text", "");
        ui._popUpButton = Button(ui._popUp.transform, "close", null);
        ui._popUp.SetActive(false);
        return ui;
    }

    static UIShop BuildShop(Transform r)
    {
        var ui = Panel<UIShop>(r, "shop");
        Transform t = ui.transform;
        ui.coinText = Label(t, "coin", "0");
        Button(t, "close", ui.CloseUI);
        // The scroll sits 100 units below the panel's top edge and holds the grid, which holds the
        // items.
        ui.rectScroolRectTrans = (RectTransform)Node(t, "scroll", 0f, -100f).transform;
        ui.maskRectTrans = (RectTransform)Node(t, "mask").transform;
        ui.gridRectTransform = (RectTransform)Node(ui.rectScroolRectTrans, "grid").transform;
        ui.shopObj = new GameObject[Guns];
        for (int i = 0; i < Guns; i++)
        {
            // Items are 900 units apart: item 32 is at y = -28800 inside the grid.
            ui.shopObj[i] = Node(ui.gridRectTransform, "item" + i, 0f, -900f * i);
            Label(ui.shopObj[i].transform, "name", UmengSdk._gunName[i]);
        }
        return ui;
    }

    static UISet BuildSettings(Transform r)
    {
        var ui = Panel<UISet>(r, "set");
        Transform t = ui.transform;
        // As in the ready screen, the label is a child of its button, at "set/sound/text".
        ui.SoundText = Label(Button(t, "sound", ui.SoundsXYBtn).transform, "text", "");
        ui.VibrationText = Label(Button(t, "vibration", ui.VibrationXYBtn).transform, "text", "");
        Button(t, "restore", ui.RestorePurchasesXYBtn);
        Button(t, "terms", ui.TermsPrivacyXYBtn);
        Button(t, "close", ui.CloseUI);
        return ui;
    }

    static EverydayLoginReward BuildLogin(Transform r, Transform prefabs)
    {
        var ui = Panel<EverydayLoginReward>(r, "login");
        Transform t = ui.transform;
        ui.coinText = Label(t, "coin", "0");
        ui.GiftIcon = Picture(t, "giftIcon", null);
        ui.DayBottomText = Label(t, "day", "");
        ui.CoinBottomText = Label(Node(t, "coinBottom").transform, "text", "");
        ui.LoginGiftGird = Node(t, "grid").transform;
        ui.GetButton = Button(t, "get", null);
        // Daily-gift weapon pictures are 200 by 120, unlike the 100-square default of Sprites.
        ui.GunSprite = Sprites("loginGun", Guns, 200f, 120f);
        ui.CoinSprite = new Sprite("loginCoin", new Vector2(96f, 96f));

        // The tile every day of the panel is cloned from.
        GameObject tile = Node(prefabs, "loginTile");
        LoginGift gift = tile.AddComponent<LoginGift>();
        gift.EverydayLoginReward = ui;
        Image frame = Picture(tile.transform, "frame", null);
        // The tile's frame is hidden on the template itself.
        frame.gameObject.SetActive(false);
        // The tile's parts go into the private fields of LoginGift by name.
        SetField(gift, "_freme", frame);
        SetField(gift, "_giftImage", Picture(tile.transform, "gift", null));
        SetField(gift, "_giftCount", Label(Node(tile.transform, "count").transform, "text", ""));
        SetField(gift, "_date", Label(tile.transform, "date", ""));
        SetField(gift, "_mask", Node(tile.transform, "mask"));
        ui.LoginGift = gift;
        return ui;
    }

    /// <summary>The "Obstacles" pool and its prefabs: obstacle types 0 to 8, the shell and the bullet, egg and nail.</summary>
    static void BuildPool(Transform r, Transform prefabs, MainGame mainGame)
    {
        // The SpawnPool's poolName is the same string as the node's name, "Obstacles".
        var pool = Node(r, "Obstacles").AddComponent<SpawnPool>();
        pool.poolName = "Obstacles";
        // The array index is the obstacle type and the index into obsTransform: 3 is "block", 8 is
        // "bombDead".
        string[] names = { "coin", "booster", "bomb", "block", "boosterLeft", "boosterRight", "coinDead", "boosterDead", "bombDead" };
        // Used only for types 6 to 8 at index type - 6, so "bombDead" (8) gets "baozha".
        string[] deadAnimations = { "jinbi", "1", "baozha" };
        Sprite[] coinFrames = Sprites("coin_", 6);
        mainGame.obsTransform = new Transform[names.Length];
        for (int type = 0; type < names.Length; type++)
        {
            GameObject prefab = Node(prefabs, names[type], 0f, 0f, 100f, 100f);
            var obstacle = prefab.AddComponent<Obstacle>();
            obstacle.type = type;
            obstacle.jinbiImage = prefab.AddComponent<Image>();
            // Only the coin shows its first animation frame; every other type gets a sprite named
            // after its prefab.
            obstacle.jinbiImage.sprite = type == 0 ? coinFrames[0] : new Sprite(names[type], new Vector2(100f, 100f));
            obstacle.animSprites = coinFrames;
            // Types 0 to 5 get a BoxCollider2D; types 6 to 8 get no collider but a "deadAnim"
            // skeleton with one half-second animation.
            if (type < 6)
            {
                prefab.AddComponent<BoxCollider2D>();
            }
            else
            {
                Skeleton(prefab.transform, "deadAnim", (deadAnimations[type - 6], 0.5f));
            }
            mainGame.obsTransform[type] = prefab.transform;
        }
        GameObject danke = Node(prefabs, "danke");
        danke.AddComponent<Danke>();
        Skeleton(danke.transform, "anim", ("DanJia", 0.3f), ("DanJia2", 0.3f));
        mainGame.dankeTrans = danke.transform;
        // One 40-by-80 bullet sprite per weapon, passed only to "zidan"; "jidan" and "ding" get a
        // null array.
        Sprite[] bullets = Sprites("bullet", Guns, 40f, 80f);
        mainGame.zidanTrans = Bullet(prefabs, "zidan", bullets);
        mainGame.jidanTrans = Bullet(prefabs, "jidan", null);
        mainGame.dingTrans = Bullet(prefabs, "ding", null);
    }

    static Transform Bullet(Transform prefabs, string name, Sprite[] sprites)
    {
        // Each bullet also shows a sprite named after itself, so "ding" uses a sprite called
        // "ding".
        GameObject bullet = Node(prefabs, name, 0f, 0f, 40f, 80f);
        bullet.AddComponent<Image>().sprite = new Sprite(name, new Vector2(40f, 80f));
        bullet.AddComponent<Zidan>().zidanSprites = sprites;
        return bullet.transform;
    }

    static void BuildMainGame(MainGame game, UIReady ready)
    {
        GameObject g = game.gameObject;
        // The game node starts inactive; Host lists it as "game" once it is active.
        g.SetActive(false);
        Transform t = g.transform;
        game.readyUI = ready;

        game.upUI = (RectTransform)Node(t, "upUI").transform;
        game.downUI = (RectTransform)Node(t, "downUI").transform;
        Transform up = game.upUI;
        Transform bloodList = Node(up, "bloodlist").transform;
        Node(bloodList, "bg");
        Transform bloods = Node(bloodList, "bloods").transform;
        // Five heart pictures, "blood0" to "blood4", under "game/upUI/bloodlist/bloods".
        for (int i = 0; i < 5; i++)
        {
            Picture(bloods, "blood" + i, new Sprite("heart", new Vector2(64f, 64f)));
        }
        game.curScoreText = Label(up, "score", "0");
        game.curCoinText = Label(up, "coin", "0");
        game.gaoduText = Label(up, "gaodu", "");
        game.HudunCountText = Label(Button(up, "hudunBtn", game.ShieldObsBtn).transform, "count", "0");
        game.ClearScreenCountText = Label(Button(up, "clearBtn", game.ClearScreenBtn).transform, "count", "0");
        Button(up, "pauseBtn", game.PauseGame);
        game.zhadanTipBgRectTransform = (RectTransform)Node(up, "zhadanTipBg").transform;
        game.zhadanTipRectTransform = (RectTransform)Node(game.zhadanTipBgRectTransform, "tip").transform;

        // A full-screen 1080-by-1920 surface at "game/touch": a finger down calls FireStart, a
        // finger up FireEnd, and taps and holds call nothing.
        var touch = Node(t, "touch", 0f, 0f, 1080f, 1920f).AddComponent<PointerHandlers>();
        touch.down.AddListener(game.FireStart);
        touch.up.AddListener(game.FireEnd);

        game.shakeRectTransform = (RectTransform)Node(t, "shake").transform;
        Transform shake = game.shakeRectTransform;
        Node(shake, "bg", 0f, 0f, 1080f, 1920f);
        game.miAnim = new SkeletonGraphic[5];
        // Three backgrounds, bg0 to bg2, after a plain "bg"; only bg2 gets the five "mi"
        // skeletons.
        for (int i = 0; i < 3; i++)
        {
            Transform bg = Node(shake, "bg" + i, 0f, 0f, 1080f, 1920f).transform;
            if (i == 2)
            {
                Transform mi = Node(bg, "miImage").transform;
                for (int level = 0; level < 5; level++)
                {
                    // Each strip is 1080 by 40, has a collider and starts hidden, with animations
                    // "DJ" (1 s) and "cutin" (0.5 s).
                    game.miAnim[level] = Skeleton(mi, "mi" + level, ("DJ", 1f), ("cutin", 0.5f));
                    game.miAnim[level].rectTransform.sizeDelta = new Vector2(1080f, 40f);
                    game.miAnim[level].gameObject.AddComponent<BoxCollider2D>();
                    game.miAnim[level].gameObject.SetActive(false);
                }
            }
        }
        game.starsAnim = Skeleton(shake, "stars", ("animation", 1f));
        Transform guns = Node(shake, "guns").transform;
        Transform copies = Node(shake, "gunsCopy").transform;
        // Weapon i is added as the i-th child of both nodes, so guns.GetChild(i) is the Gun just
        // built; only the guns get physics values, the copies do not.
        for (int i = 0; i < Guns; i++)
        {
            BuildGun(guns, i).AddComponent<Gun>();
            BuildGun(copies, i).AddComponent<GunCopy>();
            SetGunPhysics(guns.GetChild(i).GetComponent<Gun>());
        }

        game.bombBgAnim = Skeleton(t, "bombBg", ("shanshuo", 0.5f));
        game.guliImage = Picture(t, "guli", null);
        game.guliSprite = Sprites("guli", 6, 400f, 120f);
        game.gunIcon = Sprites("gunIcon", Guns);

        // TaskFinishMgr sits on "taskFinish" and its UI is the child "taskFinishUI", which starts
        // hidden; Host lists it as "game/taskFinish/taskFinishUI".
        GameObject finish = Node(t, "taskFinish");
        game.taskFinishUIMgr = finish.AddComponent<TaskFinishMgr>();
        var finishUI = Node(finish.transform, "taskFinishUI").AddComponent<TaskFinishUI>();
        finishUI.infoText = Label(finishUI.transform, "text", "");
        finishUI.stars = new[] { Node(finishUI.transform, "star0"), Node(finishUI.transform, "star1"), Node(finishUI.transform, "star2") };
        finishUI.gameObject.SetActive(false);
        game.taskFinishUIMgr.taskFinishUI = finishUI;

        game.PauseUI = Node(t, "pause");
        Button(game.PauseUI.transform, "resume", game.RestartGame);
        Button(game.PauseUI.transform, "home", game.HomeGame);

        game.overContinueGameObj = Node(t, "overContinue");
        Button(game.overContinueGameObj.transform, "video", game.ContinueGameAdsBtn);
        Button(game.overContinueGameObj.transform, "skip", game.ContinueGameOverBtn);

        game.overAwardObj = Node(t, "overAward");
        Transform award = game.overAwardObj.transform;
        game.awardJinbiText = Label(award, "coins", "0");
        game.rewardXNText = Label(award, "multiplier", "0");
        game.awardJinbiXNText = Label(award, "coinsXN", "0");
        Button(award, "x1", game.AwardJinbiX1Btn);
        Button(award, "xN", game.AwardJinbiXNAdsBtn);

        game.overOnceFreeObj = Node(t, "overOnceFree");
        game.OnceFreeGunImage = Picture(game.overOnceFreeObj.transform, "gun", null);
        Button(game.overOnceFreeObj.transform, "try", game.AwardFreeOnceBtn);
        Button(game.overOnceFreeObj.transform, "cancel", game.CancleFreeOnceBtn);

        game.getDaojuObj = Node(t, "getDaoju");
        game.daojuText = Label(game.getDaojuObj.transform, "text", "");
        Button(game.getDaojuObj.transform, "ok", game.OKGetDaoju);
        Button(game.getDaojuObj.transform, "cancel", game.CancleGetDaoju);

        // These four dialogs start closed inside the game node.
        foreach (GameObject panel in new[] { game.overContinueGameObj, game.overAwardObj, game.overOnceFreeObj, game.getDaojuObj })
        {
            panel.SetActive(false);
        }
    }

    static GameObject BuildGun(Transform parent, int gun)
    {
        // Named by index, 120 by 120, with a BoxCollider2D like the obstacles.
        GameObject obj = Node(parent, gun.ToString(), 0f, 0f, 120f, 120f);
        obj.AddComponent<BoxCollider2D>();
        // A smaller set than the carousel's: only these four weapons get the start, xunhuan and
        // end animations here.
        bool loops = Array.IndexOf(new[] { 4, 10, 19, 31 }, gun) >= 0;
        // Named "gunAnim", so "fire" (0.25 s) gets its "danke" event at 0.25 / 3, about 0.083 s.
        SkeletonGraphic anim = loops
            ? Skeleton(obj.transform, "gunAnim", ("fire", 0.25f), ("idle", 1f), ("start", 0.2f), ("xunhuan", 0.3f), ("end", 0.2f))
            : Skeleton(obj.transform, "gunAnim", ("fire", 0.25f), ("idle", 1f));
        Node(anim.transform, "hudunAnim");
        Particle(anim.transform);
        // Here "dankeAnim" and "zidanAnim" are plain nodes, offset 20 units left and 80 units
        // down, not skeletons as in the carousel.
        Node(obj.transform, "dankeAnim", -20f, 0f);
        Node(obj.transform, "zidanAnim", 0f, -80f);
        Skeleton(obj.transform, "yanAnim", ("fire", 0.2f), ("start", 0.2f), ("xunhuan", 0.3f), ("end", 0.2f));
        return obj;
    }

    /// <summary>
    /// Inspector values for the recoil: a shot straight down gives 1200 up, gravity -1500 brings the
    /// gun back, and it falls out of the screen about two seconds after its last shot.
    /// </summary>
    static void SetGunPhysics(Gun gun)
    {
        // By the figures above, 1200 up against -1500 peaks after 1200 / 1500 = 0.8 s and 1200² /
        // 3000 = 480 units higher, under constant acceleration.
        gun.VelocityOneQuadrant = new[] { new Vector2(800f, 300f), new Vector2(500f, 800f), new Vector2(100f, 1200f) };
        gun.DefaultGravity = -1500f;
        gun.VerticalVelocityUp = 1600f;
        gun.MinVerticalVelocity = -1500f;
        gun.AngularVelocity = 540f;
        gun.AngularDrag = 200f;
        gun.MinAngularVelocity = 360f;
        gun.ReboundBili = 2f;
    }

    /// <summary>The pool examples: an "Audio" pool and a "Particles" pool with the example scripts.</summary>
    public static GameObject BuildPools()
    {
        // A plain GameObject without a RectTransform, though every node under it gets one from
        // Node.
        var root = new GameObject("Pools");
        root.SetActive(false);
        GameObject prefabs = Node(root.transform, "prefabs");
        prefabs.SetActive(false);

        // Only "sound" and "sparks" carry OnSpawnedExample; "music" is an AudioSource alone.
        GameObject sound = Node(prefabs.transform, "sound");
        sound.AddComponent<AudioSource>().clip = new AudioClip("sound");
        sound.AddComponent<OnSpawnedExample>();
        GameObject music = Node(prefabs.transform, "music");
        music.AddComponent<AudioSource>().clip = new AudioClip("music");
        GameObject sparks = Node(prefabs.transform, "sparks");
        ParticleSystem system = sparks.AddComponent<ParticleSystem>();
        // A one-second, non-looping particle template.
        system.loop = false;
        system.duration = 1f;
        sparks.AddComponent<OnSpawnedExample>();

        GameObject delegates = Node(root.transform, "delegates");
        delegates.AddComponent<OnCreatedDelegateExample>();

        GameObject audio = Node(root.transform, "Audio");
        // The audio spawner gets its prefabs but no pool name here, unlike the particle spawner.
        audio.AddComponent<SpawnPool>().poolName = "Audio";
        var audioSpawner = audio.AddComponent<ReallySimpleAudioSpawner>();
        audioSpawner.prefab = sound.GetComponent<AudioSource>();
        audioSpawner.musicPrefab = music.GetComponent<AudioSource>();

        GameObject particles = Node(root.transform, "Particles");
        particles.AddComponent<SpawnPool>().poolName = "Particles";
        var particleSpawner = particles.AddComponent<ReallySimpleParticleSpawner>();
        // Both particle users name the pool by the same string as the pool's own poolName,
        // "Particles".
        particleSpawner.poolName = "Particles";
        particleSpawner.prefab = system;
        var waitTest = Node(root.transform, "waitTest").AddComponent<ParticleWaitTest>();
        waitTest.particlesPoolName = "Particles";
        waitTest.particleSystemPrefab = system;

        root.SetActive(true);
        return root;
    }

    /// <summary>A panel the scene holds closed.</summary>
    static T Panel<T>(Transform parent, string name) where T : Component
    {
        // The node is deactivated before its component is added, so the component comes onto an
        // inactive object.
        GameObject panel = Node(parent, name);
        panel.SetActive(false);
        return panel.AddComponent<T>();
    }

    static GameObject Node(Transform parent, string name, float x = 0f, float y = 0f, float width = 100f, float height = 100f)
    {
        var obj = new GameObject(name, typeof(RectTransform));
        var rect = (RectTransform)obj.transform;
        // Position and size are set after parenting, so they are local to the parent; defaults are
        // the origin and 100 by 100.
        rect.SetParent(parent);
        rect.localPosition = new Vector3(x, y);
        rect.sizeDelta = new Vector2(width, height);
        return obj;
    }

    static Text Label(Transform parent, string name, string text)
    {
        Text label = Node(parent, name).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(Transform parent, string name, Sprite sprite)
    {
        Image image = Node(parent, name).AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    /// <summary>A button with the listener a scene would hold for it.</summary>
    static Button Button(Transform parent, string name, UnityAction onClick)
    {
        Button button = Node(parent, name).AddComponent<Button>();
        // A null listener leaves a bare Button, which Host.Click can still press, to no effect.
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        return button;
    }

    static SkeletonGraphic Skeleton(Transform parent, string name, params (string name, float duration)[] animations)
    {
        SkeletonGraphic skeleton = Node(parent, name).AddComponent<SkeletonGraphic>();
        foreach (var (animationName, duration) in animations)
        {
            var animation = new Spine.Animation(animationName, duration);
            // Only an animation named exactly "fire" on a node named "gunAnim" gets the event, at
            // a third of its length: 0.3 s gives 0.1 s. "fire1" and "fire2" get none.
            if (animationName == "fire" && name == "gunAnim")
            {
                animation.events.Add(new Spine.Event { data = new Spine.EventData { name = "danke" }, time = duration / 3f });
            }
            // The animations are added in the order given.
            skeleton.skeletonData.animations.Add(animation);
        }
        return skeleton;
    }

    static void Particle(Transform parent)
    {
        // Always a child named "particle" with both a ParticleSystem and a ParticleObj.
        GameObject particle = Node(parent, "particle");
        particle.AddComponent<ParticleSystem>();
        particle.AddComponent<ParticleObj>();
    }

    static Sprite[] Sprites(string prefix, int count, float width = 100f, float height = 100f)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            // Names run from prefix plus 0 to prefix plus count - 1: Sprites("coin_", 6) gives
            // coin_0 to coin_5.
            sprites[i] = new Sprite(prefix + i, new Vector2(width, height));
        }
        return sprites;
    }

    static AudioClip[] Clips(string prefix, int count)
    {
        var clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            // Named the same way as Sprites: Clips("zidan", 3) gives zidan0 to zidan2.
            clips[i] = new AudioClip(prefix + i);
        }
        return clips;
    }

    /// <summary>An inspector value in a private [SerializeField] field.</summary>
    static void SetField(object target, string field, object value)
    {
        // Searches the runtime type for a private instance field; private fields declared in a
        // base class are not found. If nothing matches, GetField returns null and the call throws
        // NullReferenceException while the scene is built. A value of the wrong type throws
        // ArgumentException.
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
    }
}
