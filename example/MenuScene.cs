// Builds what the game's scenes hold, as the Unity editor would have saved them: the menu scene,
// the play-view prefab and the game-over prefab. Blank sprites and textures stand for the art.
using System;
using FMODUnity;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>
/// Builds the menu scene and its prefabs as object trees, named so that game code and Host.Find can
/// reach each part by path. Build is the entry point. The private helpers make UI objects, dialogs,
/// tabs, purchase buttons, song lists, the play view, tiles and the game-over view, and wire each
/// created component into the fields of the others as they go.
/// </summary>
public static class MenuScene
{
    /// <summary>
    /// Each song list gets exactly this many row objects, Row0 to Row9; MenuController hides any
    /// row whose index lies past the song count.
    /// </summary>
    public const int RowsPerList = 10;
    /// <summary>
    /// A pivot at the sprite's bottom-left corner, so a sprite extends up and right from its
    /// object's position.
    /// </summary>
    private static readonly Vector2 BottomLeft = new Vector2(0, 0);

    /// <summary>
    /// Every UI object gets a RectTransform when it is created. SetParent with worldPositionStays
    /// false keeps its local values, a null parent leaves the object a scene root, and the active
    /// flag is set last.
    /// </summary>
    private static GameObject Ui(string name, Transform parent, bool active = true)
    {
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Creates a UI object and returns only the added component; callers reach the object through
    /// its gameObject.
    /// </summary>
    private static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Ui(name, parent, active).AddComponent<T>();
    }

    private static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Unlike Ui, this makes a plain object without a RectTransform; its sprite takes the object's
    /// name and the given size and pivot.
    /// </summary>
    private static SpriteRenderer SpriteObject(string name, Transform parent, Vector2 size, Vector2 pivot)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
        sr.sprite = Sprite.Create(name, size, pivot);
        return sr;
    }

    /// <summary>
    /// Names are one-based: the prefix "Star" with a count of 3 gives Star1, Star2 and Star3.
    /// </summary>
    private static Animator[] Animators(Transform parent, string prefix, int count)
    {
        var result = new Animator[count];
        for (int i = 0; i < count; i++) result[i] = Add<Animator>(prefix + (i + 1), parent);
        return result;
    }

    /// <summary>The menu scene: camera, menu root with its canvas, and the prefabs it instantiates.</summary>
    public static void Build()
    {
        var camera = new GameObject("Main Camera");
        // Placed ten units toward negative z, in front of the sprites at z 0.
        camera.transform.position = new Vector3(0, 0, -10);
        Camera cam = camera.AddComponent<Camera>();
        // ScreenResolutionUtils is given the Camera component from its own object.
        camera.AddComponent<ScreenResolutionUtils>().cam = cam;

        var menu = new GameObject("Menu");
        MenuWrapper wrapper = menu.AddComponent<MenuWrapper>();
        menu.AddComponent<AudioSource>();
        menu.AddComponent<AudioClipController>();
        // The analytics helper is pointed at the GoogleAnalyticsV3 component on the same Menu
        // object.
        menu.AddComponent<GoogleAnalyticsHelper>().googleAnalytics = menu.AddComponent<GoogleAnalyticsV3>();
        menu.AddComponent<HandleBackButtonUtils>();
        menu.AddComponent<StudioEventEmitter>();
        wrapper.starHighLight = new Texture("star_highlight");
        wrapper.starNormal = new Texture("star_normal");
        wrapper.crownHighlight = new Texture("crown_highlight");
        wrapper.crownNormal = new Texture("crown_normal");
        // The play view prefab is built before the canvas, and the wrapper only references it.
        wrapper.playScenePrefab = PlayView();

        GameObject canvasObject = Ui("Canvas", menu.transform);
        Transform canvas = canvasObject.transform;
        // The canvas object carries the controller and the button controller that the panels below
        // are wired into.
        CanvasController controller = canvasObject.AddComponent<CanvasController>();
        ButtonMenuController buttons = canvasObject.AddComponent<ButtonMenuController>();
        canvasObject.AddComponent<ViewModel>();
        canvasObject.AddComponent<StudioEventEmitter>();

        GameObject content = Ui("Content", canvas);
        wrapper.menuContent = content;
        HeaderController header = Add<HeaderController>("Header", content.transform);
        // The chained assignment puts one Text into three fields, so header, controller and
        // wrapper all write to the same Diamonds label; the Points label is shared the same way.
        header.numberDiamonds = controller.diamonds = wrapper.textDiamonds = Label("Diamonds", header.transform);
        header.numberPoint = controller.score = wrapper.textNotes = Label("Points", header.transform);
        // Each label's Animator sits on the label object itself and is shared by header and
        // controller.
        header.animDiamonds = controller.diamondsAnim = header.numberDiamonds.gameObject.AddComponent<Animator>();
        header.animPoint = controller.notesAnim = header.numberPoint.gameObject.AddComponent<Animator>();
        Add<Button>("VideoDiamonds", header.transform);
        Add<Button>("VideoPoints", header.transform);

        // StickySong's offsets give it 150 units, from -350 to -200; the Home panel's top offset
        // of -350 starts where it ends.
        GameObject sticky = Ui("StickySong", content.transform);
        ((RectTransform)sticky.transform).offsetMin = new Vector2(0, -350);
        ((RectTransform)sticky.transform).offsetMax = new Vector2(0, -200);
        Label("Title", sticky.transform, "Play a song");
        controller.stickySong = sticky;

        // One hidden unlock dialog serves the rows of both song lists.
        var unlockDialog = Dialog("UnlockDialog", canvas, "Not enough points or diamonds to unlock this song.");
        // Home starts active and Music inactive; only Home's LoopScrollRect is kept in
        // controller.scrollRect, and Music's is discarded.
        controller.panelHome = SongList("Home", content.transform, true, unlockDialog, out controller.scrollRect);
        ((RectTransform)controller.panelHome.transform).offsetMax = new Vector2(0, -350);
        controller.panelMusic = SongList("Music", content.transform, false, unlockDialog, out _);

        // Settings starts hidden, and all its buttons are built inside it.
        GameObject settings = Ui("Settings", content.transform, false);
        controller.panelSetting = settings;
        buttons.toggleSound = Add<RawImage>("Sound", settings.transform);
        // The sound toggle is a RawImage whose texture switches between the two sound textures,
        // with a Button on the same object.
        buttons.toggleSound.gameObject.AddComponent<Button>();
        buttons.soundOnTexture = new Texture("sound_on");
        buttons.soundOffTexture = new Texture("sound_off");
        // These four buttons get no listeners here.
        foreach (string name in new[] { "Rate", "Battle", "Profile", "Notes" }) Add<Button>(name, settings.transform);
        // All five purchase buttons report to the same controller handler; only the remove-ads and
        // unlock-all buttons are kept in controller fields.
        controller.removeAds = PurchaseButton("RemoveAds", settings.transform, CanvasController.PRODUCT_REMOVE_ADS, controller);
        controller.btnUnlockAllSong = PurchaseButton("UnlockAllSongs", settings.transform, CanvasController.PRODUCT_UNLOCK_ALL_SONGS, controller);
        PurchaseButton("Diamonds20", settings.transform, CanvasController.PRODUCT_20_DIAMONDS, controller);
        PurchaseButton("Points1000", settings.transform, CanvasController.PRODUCT_1000_POINTS, controller);
        PurchaseButton("Points2000", settings.transform, CanvasController.PRODUCT_2000_POINTS, controller);

        controller.scrollbar = Add<Scrollbar>("Scrollbar", content.transform);
        Transform tabs = Ui("Tabs", content.transform).transform;
        // Each tab Image is shared by wrapper and controller.
        wrapper.toggleHome = controller.toggleHome = Tab("Home", tabs);
        wrapper.toggleMusic = controller.toggleMusic = Tab("Music", tabs);
        wrapper.toggleSetting = controller.toggleSetting = Tab("Setting", tabs);

        // Hidden at start; the wrapper keeps its RectTransform and the song-name label inside it.
        GameObject loading = Ui("Loading", canvas, false);
        wrapper.loading = (RectTransform)loading.transform;
        wrapper.songText = Label("SongName", loading.transform);

        // The circle loader's Image becomes the wrapper's CircleProgress; its Retry and Cancel
        // buttons sit in a hidden group of their own.
        GameObject circle = Ui("CircleLoading", canvas, false);
        wrapper.circleLoading = (RectTransform)circle.transform;
        wrapper.CircleProgress = Add<Image>("Circle", circle.transform);
        Transform center = Ui("Center", circle.transform).transform;
        Label("Progress", center, "0%");
        Label("Text", center);
        Transform retry = Ui("Button", circle.transform, false).transform;
        Add<Button>("Retry", retry);
        Add<Button>("Cancel", retry);

        // The progress bar starts with its circle's fill at 0 and its label at 0%.
        GameObject progress = Ui("ProgressBar", canvas, false);
        controller.progressBar = (RectTransform)progress.transform;
        Add<Image>("Circle", progress.transform).fillAmount = 0;
        Label("Progress", Ui("Center", progress.transform).transform, "0%");

        // Built with the same Dialog helper as the unlock dialog; the controller keeps only its
        // GameObject.
        controller.dialogChangelog = Dialog("ChangelogDialog", canvas, "What's new: more songs to play.").gameObject;

        // The video dialog holds a hidden error circle and a hidden error content, whose message
        // label DialogErrorController owns.
        GameObject videoDialog = Ui("VideoAdsDialog", canvas, false);
        wrapper.dialogLoadingVideoAds = videoDialog;
        wrapper.circleErrorLoading = Ui("CircleErrorLoading", videoDialog.transform, false);
        DialogErrorController error = Add<DialogErrorController>("ErrorContent", videoDialog.transform, false);
        wrapper.dialogErrorContent = error.gameObject;
        error.msgError = Label("Message", error.transform, "Can't load a video now. Please try again later.");
        Add<Button>("Close", error.transform);
    }

    /// <summary>
    /// Returns the dialog hidden: a root with DialogController, then a Panel with an Animator
    /// holding the text and a Close button, reachable for example as
    /// Menu/Canvas/UnlockDialog/Panel/Close.
    /// </summary>
    private static DialogController Dialog(string name, Transform parent, string text)
    {
        DialogController dialog = Add<DialogController>(name, parent, false);
        Transform panel = Add<Animator>("Panel", dialog.transform).transform;
        Label("Text", panel, text);
        Add<Button>("Close", panel);
        return dialog;
    }

    /// <summary>
    /// Image, Animator and Button all sit on the one tab object.
    /// </summary>
    private static Image Tab(string name, Transform parent)
    {
        Image tab = Add<Image>(name, parent);
        tab.gameObject.AddComponent<Animator>();
        tab.gameObject.AddComponent<Button>();
        return tab;
    }

    private static Button PurchaseButton(string name, Transform parent, string productId, CanvasController controller)
    {
        Button button = Add<Button>(name, parent);
        // The IAPButton on the button's own object carries the product id, and a completed
        // purchase calls controller.onPurchaseComplete.
        IAPButton iap = button.gameObject.AddComponent<IAPButton>();
        iap.productId = productId;
        iap.onPurchaseComplete.AddListener(controller.onPurchaseComplete);
        return button;
    }

    /// <summary>A panel with a LoopScrollRect whose content holds the song rows.</summary>
    private static GameObject SongList(string name, Transform parent, bool active, DialogController unlockDialog, out LoopScrollRect list)
    {
        GameObject panel = Ui(name, parent, active);
        list = panel.AddComponent<LoopScrollRect>();
        // The list's content is the Rows object, under which every row is created.
        list.content = (RectTransform)Ui("Rows", panel.transform).transform;
        // Both icon textures are made once per list and shared by its rows, each of which picks
        // one by its song's unlock type.
        var pointIcon = new Texture("icon_point");
        var diamondIcon = new Texture("icon_diamond");
        for (int i = 0; i < RowsPerList; i++)
        {
            // Rows are named from Row0, zero-based, unlike the one-based Animators names.
            MenuController row = Add<MenuController>("Row" + i, list.content);
            row.dialogUnlock = unlockDialog;
            row.pointIcon = pointIcon;
            row.diamondIcon = diamondIcon;
            var rowRect = (RectTransform)row.transform;
            // Both layouts start hidden; MenuController.ScrollCellIndex finds them by these names
            // and shows one, so renaming either makes its Find return null.
            Transform item = Ui("ItemListPrefab", row.transform, false).transform;
            Label("TitleText", Ui("TitlePanel", item).transform);
            Label("Score", item);
            Label("Number", item);
            Transform wrapper = Ui("ButtonWrapper", item).transform;
            // Each row gets two play buttons, each a ButtonController with a Button and an
            // Animator, pointed at the row's RectTransform.
            foreach (string button in new[] { "PlayButton", "PlayButtonCustomSpeed" })
            {
                ButtonController controller = Add<ButtonController>(button, wrapper);
                controller.gameObject.AddComponent<Button>();
                controller.gameObject.AddComponent<Animator>();
                controller.parent = rowRect;
            }
            Transform stars = Ui("Stars", item).transform;
            for (int s = 1; s <= 3; s++) Add<RawImage>("Star" + s, stars);
            // The locked layout's children Title, Price, PriceIcon and BuyButton are looked up by
            // name when a locked song is shown.
            Transform locked = Ui("ItemLockedListPrefab", row.transform, false).transform;
            Label("Title", locked);
            Label("Price", locked);
            Add<RawImage>("PriceIcon", locked);
            ButtonController buy = Add<ButtonController>("BuyButton", locked);
            buy.gameObject.AddComponent<Button>();
            buy.parent = rowRect;
        }
        return panel;
    }

    /// <summary>The play view: background, the falling tiles' controller with its parts, and a trigger below the screen.</summary>
    private static GameObject PlayView()
    {
        // The root is passed through Player.Asset, as are the other prefab roots built here, and
        // the TestScript on it gets the game-over prefab.
        GameObject root = Player.Asset(new GameObject("PlayView"));
        root.AddComponent<TestScript>().gameOverPrefab = GameOver();

        // The background and its three alternatives are 5.625 by 10 world units, centred on their
        // position.
        SpriteRenderer background = SpriteObject("Background", root.transform, new Vector2(5.625f, 10), new Vector2(0.5f, 0.5f));
        BackgroundController bg = background.gameObject.AddComponent<BackgroundController>();
        bg.background1 = Sprite.Create("background1", new Vector2(5.625f, 10), new Vector2(0.5f, 0.5f));
        bg.background2 = Sprite.Create("background2", new Vector2(5.625f, 10), new Vector2(0.5f, 0.5f));
        bg.background3 = Sprite.Create("background3", new Vector2(5.625f, 10), new Vector2(0.5f, 0.5f));

        var tilesObject = new GameObject("RectangleControl");
        tilesObject.transform.SetParent(root.transform, false);
        RectangleControl tiles = tilesObject.AddComponent<RectangleControl>();
        tilesObject.AddComponent<StudioEventEmitter>();
        Transform t = tilesObject.transform;
        foreach (string part in new[] { "blue_line", "cyan_gradient_overlay", "cyan_gradient_bg", "black_line" })
        {
            // The four parts are moved to world position (-20, -20) after parenting.
            SpriteObject(part, t, new Vector2(1, 1), BottomLeft).transform.position = new Vector3(-20, -20, 0);
        }
        // Tile prefabs are built as separate roots, not under the play view; TappedTile and
        // WrongTile are bare one-unit sprites.
        tiles.rectanglePrefabs = Tile("Tile", false);
        tiles.longRectanglePrefabs = Tile("LongTile", true);
        tiles.transparentRecPrefabs = Player.Asset(SpriteObject("TappedTile", null, new Vector2(1, 1), BottomLeft).gameObject);
        tiles.errorRecsPrefab = Player.Asset(SpriteObject("WrongTile", null, new Vector2(1, 1), BottomLeft).gameObject);

        tiles.btnStart = SpriteObject("StartButton", t, new Vector2(1, 1), BottomLeft);
        tiles.btnStart.gameObject.AddComponent<Animator>();
        RectTransform footer = (RectTransform)Ui("Footer", t).transform;
        tiles.footer = footer;
        // The start button's controller gets the Animator on the Footer object, not one on its own
        // object.
        tiles.btnStart.gameObject.AddComponent<ButtonStartController>().footer = footer.gameObject.AddComponent<Animator>();
        Label("Title", footer);
        Label("BestScore", footer);
        // The footer holds the Star1 to Star3 Animators.
        Animators(Ui("Stars", footer).transform, "Star", 3);

        tiles.mScoreText = Label("Score", t, "0");
        tiles.mScoreText.gameObject.AddComponent<Animator>();
        tiles.circleScale = Add<Animator>("CircleScale", t);
        tiles.circleGlow = Ui("CircleGlow", t);
        tiles.emptyGlowCircle = Add<Animator>("EmptyGlowCircle", t).gameObject;
        tiles.endlessTextAnim = Label("EndlessText", t, "Endless challenge!").gameObject.AddComponent<Animator>();
        // Star and crown rows each come in a three-item form and a two-item form.
        tiles.starsHighScore = HighScoreRow("StarsHighScore", t, "Star", 3);
        tiles.crownsHighScore = HighScoreRow("CrownsHighScore", t, "Crown", 3);
        tiles.starsHighScoreTwo = HighScoreRow("StarsHighScoreTwo", t, "Star", 2);
        tiles.crownsHighScoreTwo = HighScoreRow("CrownsHighScoreTwo", t, "Crown", 2);

        var trigger = new GameObject("MissTrigger");
        trigger.transform.SetParent(root.transform, false);
        // The trigger sits at world y -10 with a box 5.625 wide, the background's width, spanning
        // y -10.5 to -9.5; the background spans 10 units around its own centre.
        trigger.transform.position = new Vector3(0, -10, 0);
        BoxCollider2D box = trigger.AddComponent<BoxCollider2D>();
        box.size = new Vector2(5.625f, 1);
        box.isTrigger = true;
        trigger.AddComponent<TriggerScript>();
        return root;
    }

    /// <summary>
    /// Returns the row's RectTransform; its Animators are reached only as children.
    /// </summary>
    private static RectTransform HighScoreRow(string name, Transform parent, string prefix, int count)
    {
        var row = (RectTransform)Ui(name, parent).transform;
        Animators(row, prefix, count);
        return row;
    }

    /// <summary>A tile prefab: a one-unit sprite from its bottom-left corner, with its collider.</summary>
    private static GameObject Tile(string name, bool isLong)
    {
        // The bottom-left pivot makes the sprite cover one unit up and right from the object's
        // position, and the collider offset of (0.5, 0.5) centres the box on that square.
        SpriteRenderer sr = SpriteObject(name, null, new Vector2(1, 1), BottomLeft);
        GameObject tile = Player.Asset(sr.gameObject);
        BoxCollider2D box = tile.AddComponent<BoxCollider2D>();
        box.offset = new Vector2(0.5f, 0.5f);
        // Short tiles get Rectangle; long tiles get LongRectangle, a subclass, plus a
        // LongRectangleControl that scales their blue and black children.
        if (!isLong)
        {
            tile.AddComponent<Rectangle>();
            return tile;
        }
        tile.AddComponent<LongRectangle>();
        LongRectangleControl control = tile.AddComponent<LongRectangleControl>();
        control.blueLine = SpriteObject("blue", tile.transform, new Vector2(1, 1), BottomLeft).transform;
        control.blackLine = SpriteObject("black", tile.transform, new Vector2(1, 1), BottomLeft).transform;
        return tile;
    }

    private static GameObject GameOver()
    {
        // The game-over root has a RectTransform so its labels lay out as UI; NewBest starts
        // hidden, and the four buttons get no listeners here.
        GameObject root = Player.Asset(new GameObject("GameOver", typeof(RectTransform)));
        GameOverController controller = root.AddComponent<GameOverController>();
        root.AddComponent<StudioEventEmitter>();
        controller.songTitle = Label("Title", root.transform);
        controller.currentScoreText = Label("Score", root.transform);
        controller.bestScore = Label("BestScore", root.transform);
        controller.diamondStats = Label("Diamonds", root.transform);
        controller.scoreStats = Label("Points", root.transform);
        controller.stars = Ui("Stars", root.transform);
        Animators(controller.stars.transform, "Star", 3);
        controller.crowns = Ui("Crowns", root.transform);
        Animators(controller.crowns.transform, "Crown", 3);
        controller.newBestIcon = Ui("NewBest", root.transform, false);
        foreach (string name in new[] { "Replay", "Home", "Share", "Notes" }) Add<Button>(name, root.transform);
        return root;
    }
}
