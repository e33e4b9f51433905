/*
 * Runs a four-column falling-tile game. Awake sizes everything from the camera and fills fixed
 * pools of tile objects, and Start lays out 1200 rows in random columns, each row in a different
 * column from the row before it. Once the start button is tapped, Update moves this parent down
 * each frame, tests new taps against the lowest tappable tiles, and calls
 * reuseRectangleAndPosition. That method retires rows that have left the screen and brings in the
 * next row from the list. The lists rectangles, rectanglesExtra and rectangleList, their index
 * fields and the static RectangleParent flags are shared by all of these, and when the song and
 * the rows both run out, reset starts the same rows again at higher speed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;
using AssemblyCSharp;
using Assets.PianoTiles.Scripts.Model;
using System.Text.RegularExpressions;

/// <summary>
/// Every tile is parented to this object, so moving this transform scrolls the whole board at once.
/// </summary>
public class RectangleControl : MonoBehaviour
{
    public static bool isGameStart = false;
    public Text mScoreText;
    private SpriteRenderer rectangleSr, rectangleBlueL, rectangleBlackL, rectangleEffect, rectangleOverlay;
    private int size;
    public int startPoint;
    public GameObject rectanglePrefabs;
    public GameObject longRectanglePrefabs;
    public GameObject transparentRecPrefabs;
    public Animator circleScale;
    public SpriteRenderer btnStart;
    public Animator endlessTextAnim;
    public GameObject errorRecsPrefab;
    public GameObject circleGlow;
    public GameObject emptyGlowCircle;
    public RectTransform footer;

    /// <summary>
    /// Four markers left where tapped tiles were, used in turn through currentTransparentPos, which
    /// wraps from 3 back to 0.
    /// </summary>
    private GameObject[] transparentRecs;
    /// <summary>
    /// Size of each pool, the long one and the single one; the pool indices wrap at this count, so
    /// at most seven objects of each kind are distinct at once.
    /// </summary>
    private int maximumObjRecs = 7;
    /// <summary>
    /// Number of rows placed at start and on each reset, so lastRectanglePos starts here because
    /// rows 0 to 5 are already on screen.
    /// </summary>
    private int maximumRecAttachParent = 6;
    private List<GameObject> rectangles;
    /// <summary>
    /// Left edges of the four columns as viewport x.
    /// </summary>
    private float[] positionsVp = new float[] { 0f, 0.25f, 0.5f, 0.75f };

    private int currentTransparentPos;
    /// <summary>
    /// Column of the previous row, removed from the choices for the next row.
    /// </summary>
    private float savedLastPos;
    /// <summary>
    /// Tiles that can still be tapped, lowest first; a hit removes the tile, and Update tests only
    /// the first three.
    /// </summary>
    private List<GameObject> rectanglesExtra = new List<GameObject>();
    /// <summary>
    /// Viewport y of the first row; Awake replaces the initial value.
    /// </summary>
    private float defaultRecY = 0.25f;
    private float defaultRecYInWorldPoint;
    private float defaultHeightInVp = 0.25f;
    private float defaultHeight;
    private float endPoint;
    private float defaultWidth;
    /// <summary>
    /// Viewport gap added after each row, so rows step by 0.25 + 0.01 = 0.26 of the screen height.
    /// </summary>
    private float defaultPadding = 0.01f;
    private Bounds orginalBoundOverlay;
    private Bounds orginalBoundTransparentRec;
    private Bounds orginalBoundRecEffect;
    /// <summary>
    /// Running viewport offset of the next row; after all 1200 rows it reaches 1200 × 0.26 = 312.
    /// </summary>
    private float startY;
    private float defaultSpeed = 9f;
    private float deviceDensity;
    private float worldWidth, worldHeight;
    /// <summary>
    /// Data for every row; runningPosRectangleSoundList indexes the row at the bottom, and
    /// lastRectanglePos indexes the next row to bring in.
    /// </summary>
    private List<RectangleSound> rectangleList = new List<RectangleSound>();
    private List<GameObject> longRecPrefabs = new List<GameObject>();
    private List<GameObject> recPrefabs = new List<GameObject>();
    private Vector2 positionBtnStart;
    private bool shouldAnimatedEndlessText = true;
    private float timeSinceLastAnimation = -1f;
    public RectTransform starsHighScore, crownsHighScore;
    public RectTransform starsHighScoreTwo, crownsHighScoreTwo;
    /// <summary>
    /// 0 to 3 means stars, and 4 to 6 means three stars plus numberStarsReach − 3 crowns.
    /// </summary>
    private int numberStarsReach, score;
    private GameObject errorRec;
    /// <summary>
    /// Next free slots in the two pools, each wrapping at maximumObjRecs, plus the rectangleList
    /// index of the row that rectangles[0] holds.
    /// </summary>
    private int selectedPosLongRec, selectedPosRec, runningPosRectangleSoundList;
    private int lastRectanglePos;
    private float scaleX, scaleY;
    private float scaleBlackXY, scaleDefault1Y, scaleBlueX;
    private int countAddObj = 0;
    private Animator animEmptyGlowCircle;
    private SongInfo playingSong;
    private int rectangleListSize;
    /// <summary>
    /// Scroll speed in world units per second; each loop multiplies it by 1.15, and a missed tile
    /// sets it to −8 so the board moves back up.
    /// </summary>
    private float speed = 9f;
    /// <summary>
    /// Counts finished loops; reset adds a crown only when this is already at least 1, so in normal
    /// mode the first loop forces three stars instead.
    /// </summary>
    private int flagShouldIncreaseCrown = 0;
    private AdsHelper adsHelper;
    private float heightRecEffect, deltaWidthRecEffect;
    Animator animScoreText;
    private const float constSpeed = 9f;
    /// <summary>
    /// reuseRectangleAndPosition skips this many frames between runs, so with 3 it works on every
    /// fourth frame.
    /// </summary>
    private int desireUseNextFrame = 3;
    /// <summary>
    /// Set once rectangles empties; together with the audio having ended, it makes Update call
    /// reset.
    /// </summary>
    private bool isEndSong;
    Vector3 start;
    /// <summary>
    /// Parent y used by reset, three quarters of a screen height above the start position.
    /// </summary>
    private float orginalPosY;
    DatabaseHelper dbHelper;
    /// <summary>
    /// Maps a finger id to the tile that finger pressed, filled by captureTouch and cleared by
    /// touchUp.
    /// </summary>
    private Dictionary<int, Rectangle> dictionary = new Dictionary<int, Rectangle>();
    private FMODUnity.StudioEventEmitter studioEvent;
    /// <summary>
    /// Index in rectangles from which reuseRectangleAndPosition looks for the lowest unhit tile; a
    /// hit raises it, and a retired row lowers it, never below 0.
    /// </summary>
    private int posCheckTouch = 0;
    private bool isAlreadyAnimatedStar = false;
    /// <summary>
    /// One eighth of a tile height; isCollisionExtra adds five of these above a tile, which is 5/8
    /// of a tile.
    /// </summary>
    private float extraSpaceCheck = 0;
    private AudioClipController mAudio;
    private bool isBtnStartPressed = false;
    private int countFrame;
    /// <summary>
    /// Row data for rectangles[0], giving its height for isHidden and its stored y for the scroll
    /// offset.
    /// </summary>
    RectangleSound compareRectangleSound;
    private int maximumScore;
    /// <summary>
    /// Time of the last score text refresh, used to limit refreshes to one per 0.5 s.
    /// </summary>
    private float timeLastTriggerScore;
    Regex regexItem = new Regex("[%@\\~\\^]");

    /// <summary>
    /// Sizes tiles from the camera, so each column is a quarter of the width and each tile a
    /// quarter of the height, then spawns the pools, markers and error tile off screen.
    /// </summary>
    private void Awake()
    {
        lastRectanglePos = maximumRecAttachParent;
        rectangles = new List<GameObject>();
        // With orthographic size 5 and aspect 0.5625, the world is 10 × 5.625 and a tile is
        // 1.40625 × 2.5.
        worldHeight = Camera.main.orthographicSize * 2;
        worldWidth = worldHeight * Camera.main.aspect;
        animEmptyGlowCircle = emptyGlowCircle.GetComponent<Animator>();
        // Children are found by name; if one is missing, its field stays empty and the bounds
        // reads below fail.
        foreach (Transform child in transform)
        {
            if (child.name == "blue_line")
            {
                rectangleBlueL = child.GetComponent<SpriteRenderer>();
            }
            else if (child.name == "cyan_gradient_overlay")
            {
                rectangleEffect = child.GetComponent<SpriteRenderer>();
            }
            else if (child.name == "cyan_gradient_bg")
            {
                rectangleOverlay = child.GetComponent<SpriteRenderer>();
            }
            else if (child.name == "black_line")
            {
                rectangleBlackL = child.gameObject.GetComponent<SpriteRenderer>();
            }
        }
        // Bounds are taken before any rescaling, so later scales are worked out from the unscaled
        // sizes.
        orginalBoundOverlay = rectangleOverlay.bounds;
        orginalBoundRecEffect = rectangleEffect.bounds;
        SpriteRenderer sr = transparentRecPrefabs.GetComponent<SpriteRenderer>();
        orginalBoundTransparentRec = sr.bounds;
        var width = sr.bounds.size.x;
        var height = sr.bounds.size.y;
        deviceDensity = Math.Max(Screen.dpi / 160f, 2);
        defaultWidth = worldWidth / 4;
        defaultHeight = worldHeight / 4;
        // This always comes out as 0.25, a quarter of the height.
        defaultHeightInVp = defaultHeight / worldHeight;
        scaleX = defaultWidth / width;
        scaleY = defaultHeight / height;
        // Needs defaultWidth and defaultHeight already set, and must run before defaultRecY, which
        // reads the button's final position and size.
        setupPositionButtonStart();
        playingSong = GameStats.getCurrentPlayingSong();
        // Puts the first row just above the start button: the top of the button, shifted by half
        // the world height, as a fraction of the height. With height 10, button y −2.5 and button
        // height 2.5, that gives 0.5, then adds the padding and the song's start delay.
        defaultRecY = (btnStart.transform.localPosition.y + btnStart.bounds.size.y + worldHeight / 2) / worldHeight
            + defaultPadding + playingSong.delayStart;
        scaleBlackXY = defaultWidth / rectangleBlackL.bounds.size.x;
        scaleBlueX = defaultWidth / rectangleBlueL.bounds.size.x;
        scaleDefault1Y = defaultHeight / rectangleBlueL.bounds.size.y;
        // Each prefab gets a TrashMan bin before anything is spawned from it.
        TrashManRecycleBin tm = new TrashManRecycleBin { prefab = rectanglePrefabs };
        TrashMan.manageRecycleBin(tm);
        tm = new TrashManRecycleBin { prefab = longRectanglePrefabs };
        TrashMan.manageRecycleBin(tm);
        tm = new TrashManRecycleBin { prefab = transparentRecPrefabs };
        TrashMan.manageRecycleBin(tm);
        tm = new TrashManRecycleBin { prefab = errorRecsPrefab };
        TrashMan.manageRecycleBin(tm);
        int count = 1;
        // Spawns seven of each kind at x = −15, −30, −45 and so on, so the parked objects do not
        // overlap.
        for (int i = 0; i < maximumObjRecs; i++)
        {
            GameObject longRec = TrashMan.spawn(longRectanglePrefabs, new Vector3(-15 * count, -15, -15), Quaternion.identity);
            longRec.transform.SetParent(transform, false);
            count++;
            GameObject rec = TrashMan.spawn(rectanglePrefabs, new Vector3(-15 * count, -15, -15), Quaternion.identity);
            rec.transform.SetParent(transform, false);
            count++;
            longRecPrefabs.Add(longRec);
            recPrefabs.Add(rec);
        }
        endlessTextAnim.gameObject.SetActive(false);
        speed = playingSong.getDefaultSpeed();
        // Custom speed mode starts from a saved score and speed with three stars, and sets the
        // loop counter to 1 so the first loop end adds a crown.
        if (playingSong.isPlayCustomSpeedMode && playingSong.speed != -1)
        {
            score = playingSong.scoreAtSpeed;
            speed = playingSong.speed;
            numberStarsReach = 3;
            animateTextEndlessChallenge();
            flagShouldIncreaseCrown++;
        }
        initFooter(playingSong, true);
        transparentRecs = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            GameObject o = TrashMan.spawn(transparentRecPrefabs, new Vector2(-15, -25), Quaternion.identity);
            o.transform.parent = transform;
            transparentRecs[i] = o;
        }
        errorRec = TrashMan.spawn(errorRecsPrefab, new Vector2(15, 25), Quaternion.identity);
        errorRec.transform.SetParent(transform, false);
        adsHelper = new AdsHelper(transform.gameObject);
        hideStarsAndCrowns();
    }

    private void setupPositionButtonStart()
    {
        // A zero position means the button has not been placed yet; a placed button never has
        // local y 0, because its y is a quarter of the height minus half of it.
        if (positionBtnStart == Vector2.zero)
        {
            float scaleX = defaultWidth / btnStart.bounds.size.x;
            btnStart.transform.localScale = new Vector2(scaleX, defaultHeight / btnStart.bounds.size.y);
            int pos = UnityEngine.Random.Range(0, 4);
            // Seeding savedLastPos with the button's column keeps the first generated row out of
            // that column.
            savedLastPos = positionsVp[pos];
            // With width 5.625, height 10 and column 0.5, this gives (0, −2.5).
            btnStart.transform.localPosition = new Vector2(savedLastPos * worldWidth - worldWidth / 2, 0.25f * worldHeight - worldHeight / 2);
            positionBtnStart = btnStart.transform.localPosition;
        }
        else
        {
            btnStart.transform.localPosition = positionBtnStart;
        }
    }

    /// <summary>
    /// Fills rectangleList once with 1200 rows; only the first six get pooled objects right away,
    /// and the rest keep just a world position for later.
    /// </summary>
    private void generatePositions()
    {
        int maxSound = 0;
        rectangleList.Clear();
        for (int i = 0; i < 1200; i++)
        {
            RectangleSound rs = new RectangleSound(1, defaultHeight, new List<SoundInfo>(), new List<SoundInfo>());
            // Dropping the previous column leaves three, and Random.Range(0, 3) picks index 0, 1
            // or 2 of them; the float removal matches because the values come from the same array.
            List<float> copyPosition = new List<float>(positionsVp);
            copyPosition.Remove(savedLastPos);
            int pos = UnityEngine.Random.Range(0, 3);
            float position = copyPosition[pos];
            savedLastPos = position;
            GameObject prefabsUseToCopy;
            // Turns the viewport point at the row's y into a world point, with z 1 in front of the
            // camera.
            Vector3 worldPosition = Camera.main.ViewportToWorldPoint(new Vector3(position, defaultRecY + startY, 1));
            bool isFirstRows = i < maximumRecAttachParent;
            if (isFirstRows)
            {
                // The first six rows take single-tile pool slots 0 to 5 in order.
                prefabsUseToCopy = recPrefabs[selectedPosRec];
                prefabsUseToCopy.transform.SetParent(transform, false);
                prefabsUseToCopy.transform.position = worldPosition;
                selectedPosRec++;
                prefabsUseToCopy.transform.localScale = new Vector2(scaleX, scaleY);
                Rectangle rectangle = prefabsUseToCopy.GetComponent<Rectangle>();
                rectangle.init(defaultHeight);
                rectangles.Add(prefabsUseToCopy);
                countAddObj++;
            }
            rs.position = worldPosition;
            startY += defaultHeightInVp + defaultPadding;
            maxSound += rs.maxSoundCount;
            rectangleList.Add(rs);
        }
    }

    /// <summary>
    /// generatePositions must run before anything here that reads rectangleList or startY.
    /// </summary>
    private void Start()
    {
        mAudio = GetComponentInParent<AudioClipController>();
        generatePositions();
        start = transform.position;
        // Lifts the board by startPoint rows of 0.26 screen heights each; with startPoint 0 it
        // does not move. The start position is captured before this lift, and resets return to it.
        transform.position += new Vector3(0, startPoint * (defaultHeightInVp + defaultPadding) * Camera.main.orthographicSize * 2, 0);
        defaultRecYInWorldPoint = defaultRecY * Camera.main.orthographicSize * 2;
        endPoint = -startY * Camera.main.orthographicSize * 2 - defaultRecYInWorldPoint * 1.5f;
        // The effect and overlay get a uniform scale that matches their width to one column.
        var scale = defaultWidth / orginalBoundRecEffect.size.x;
        rectangleEffect.transform.localScale = new Vector2(scale, scale);
        heightRecEffect = orginalBoundRecEffect.size.y * scale;
        scale = defaultWidth / orginalBoundOverlay.size.x;
        rectangleOverlay.transform.localScale = new Vector2(scale, scale);
        animScoreText = mScoreText.GetComponent<Animator>();
        orginalPosY = start.y + Camera.main.orthographicSize * 2 * 0.75f;
        dbHelper = DatabaseHelper.getInstance();
        mScoreText.text = score.ToString();
        studioEvent = GetComponent<FMODUnity.StudioEventEmitter>();
        compareRectangleSound = rectangleList[runningPosRectangleSoundList];
        // The tappable list starts as the six rows already placed.
        copyRec();
        extraSpaceCheck = defaultHeight / 8;
    }

    /// <summary>
    /// Rebuilds the tappable list from the rows on screen, so hits from an earlier round do not
    /// carry over.
    /// </summary>
    private void copyRec()
    {
        rectanglesExtra.Clear();
        rectanglesExtra.AddRange(rectangles);
    }
    /// <summary>
    /// Fills the footer children named Title and BestScore and starts the footer star animation;
    /// the second argument is not read.
    /// </summary>
    private void initFooter(SongInfo info, bool shouldRandomPosButtonStart)
    {
        Text titleSong = footer.Find("Title").GetComponent<Text>();
        Text bestScore = footer.Find("BestScore").GetComponent<Text>();
        titleSong.text = info.songName;
        bestScore.text = "Best score: " + info.bestScore;
        StartCoroutine(animateStars(info.numberStarsReach, (RectTransform)footer.Find("Stars")));
    }

    /// <summary>
    /// Up to 3, highlights that many footer stars, one every 0.1 s. Above 3, it turns all three
    /// slots into crowns and highlights numberStars − 3 of them from slot 0, so 5 highlights slots
    /// 0 and 1. The footer needs at least three Animators.
    /// </summary>
    private IEnumerator animateStars(int numberStars, RectTransform obj)
    {
        Animator[] animator = obj.GetComponentsInChildren<Animator>();
        if (numberStars <= 3)
        {
            for (int i = 0; i < numberStars; i++)
            {
                yield return new WaitForSeconds(0.1f);
                var anim = animator[i];
                anim.SetTrigger("Highlight");
            }
        }
        else
        {
            int numberCrowns = numberStars - 3;
            animator[0].SetTrigger("CrownNormal");
            animator[1].SetTrigger("CrownNormal");
            animator[2].SetTrigger("CrownNormal");
            for (int i = 0; i < numberCrowns; i++)
            {
                yield return new WaitForSeconds(0.1f);
                var anim = animator[i];
                anim.SetTrigger("CrownHighlight");
            }
        }
    }

    /// <summary>
    /// Places a pooled object at a row's stored position shifted by deltaY; rows taller than 1 use
    /// the long pool, and the rest use the single pool.
    /// </summary>
    private void resetRectanglePosition(RectangleSound rs, float deltaY)
    {
        GameObject use;
        if (rs.heightRectangleInRow > 1)
        {
            if (selectedPosLongRec >= maximumObjRecs) selectedPosLongRec = 0;
            use = longRecPrefabs[selectedPosLongRec];
            use.transform.position = new Vector3(rs.position.x, rs.position.y + deltaY, rs.position.z);
            LongRectangleControl lrc = use.GetComponent<LongRectangleControl>();
            // The blue line's y scale grows with the row count, so a two-row tile gets twice
            // scaleDefault1Y.
            lrc.initScale(scaleBlueX, rs.heightRectangleInRow * scaleDefault1Y, scaleBlackXY);
            LongRectangle[] lrs = use.GetComponentsInChildren<LongRectangle>();
            foreach (var lr in lrs)
            {
                lr.init(rs);
            }
            rectangles.Add(use);
            selectedPosLongRec++;
        }
        else
        {
            if (selectedPosRec >= maximumObjRecs) selectedPosRec = 0;
            use = recPrefabs[selectedPosRec];
            use.transform.position = new Vector3(rs.position.x, rs.position.y + deltaY, rs.position.z);
            use.transform.localScale = new Vector2(scaleX, scaleY);
            Rectangle recScript = use.GetComponent<Rectangle>();
            recScript.init(rs);
            rectangles.Add(use);
            selectedPosRec++;
        }
    }

    /// <summary>
    /// Returns to the start state with the same rows, since rectangleList is not regenerated, and
    /// puts the start button back in its first spot.
    /// </summary>
    public void resetEverything()
    {
        transform.position = new Vector3(start.x, start.y, start.z);
        rectangles.Clear();
        selectedPosLongRec = 0;
        selectedPosRec = 0;
        isBtnStartPressed = false;
        isEndSong = false;
        int count = 1;
        for (int i = 0; i < maximumObjRecs; i++)
        {
            var longRec = longRecPrefabs[i];
            longRec.transform.position = new Vector3(-15 * count, -15, -15);
            count++;
            var rec = recPrefabs[i];
            rec.transform.position = new Vector3(-15 * count, -15, -15);
            count++;
            var longRecScript = longRec.GetComponentInChildren<Rectangle>();
            var recScript = rec.GetComponentInChildren<Rectangle>();
            longRecScript.reset();
            recScript.reset();
        }

        // The parent is back at its start, so the first six rows go at their stored positions with
        // no offset.
        for (int i = 0; i < maximumRecAttachParent; i++)
        {
            RectangleSound rs = rectangleList[i];
            resetRectanglePosition(rs, 0);
        }
        rectangleEffect.transform.position = new Vector2(-20, -20);
        rectangleOverlay.transform.position = new Vector2(-25, -25);
        runningPosRectangleSoundList = 0;
        compareRectangleSound = rectangleList[runningPosRectangleSoundList];
        lastRectanglePos = maximumRecAttachParent;
        for (int i = 0; i < 4; i++)
        {
            transparentRecs[i].transform.position = new Vector2(-15, -25);
        }
        // The same mode split as Awake, but the loop counter is set to 1 here instead of being
        // incremented.
        if (playingSong.isPlayCustomSpeedMode && playingSong.speed != -1)
        {
            score = playingSong.scoreAtSpeed;
            speed = playingSong.speed;
            numberStarsReach = 3;
            flagShouldIncreaseCrown = 1;
        }
        else
        {
            speed = playingSong.getDefaultSpeed();
            score = 0;
            shouldAnimatedEndlessText = true;
            numberStarsReach = 0;
            flagShouldIncreaseCrown = 0;
        }
        mScoreText.text = score.ToString();
        posCheckTouch = 0;
        errorRec.transform.position = new Vector2(15, 25);
        circleScale.transform.position = new Vector2(-15, -15);
        // Rebind puts the footer and button animators back in their initial states.
        footer.gameObject.GetComponent<Animator>().Rebind();
        btnStart.gameObject.SetActive(true);
        btnStart.GetComponent<Animator>().Rebind();
        initFooter(playingSong, false);
        isAlreadyAnimatedStar = false;
        setupPositionButtonStart();
        mAudio.resetToOrginalSpeed();
        copyRec();
    }

    /// <summary>
    /// Loops the song after the rows and audio end. It may add a crown, rebuilds the first six rows
    /// higher up, and raises speed by 15%, so 9 becomes 10.35 and then about 11.9.
    /// </summary>
    public void reset()
    {
        // In normal mode the first call finds 0 and adds no crown; instead forceAnimateStars below
        // lifts the stars to three, and each later call adds one crown.
        if(flagShouldIncreaseCrown >= 1)
        {
            checkAndIncreaseCrowns();
        }
        flagShouldIncreaseCrown++;
        transform.position = new Vector3(start.x, orginalPosY, start.z);
        rectangles.Clear();
        // The new rows go one full world height above their stored positions, on top of the parent
        // being raised to orginalPosY.
        float dY = Camera.main.orthographicSize * 2 * 1;
        isEndSong = false;
        for (int i = 0; i < maximumRecAttachParent; i++)
        {
            RectangleSound rs = rectangleList[i];
            resetRectanglePosition(rs, dY);
        }

        for (int i = 0; i < maximumObjRecs; i++)
        {
            var longRec = longRecPrefabs[i];
            var rec = recPrefabs[i];
            var longRecScript = longRec.GetComponentInChildren<Rectangle>();
            var recScript = rec.GetComponentInChildren<Rectangle>();
            longRecScript.reset();
            recScript.reset();
        }

        runningPosRectangleSoundList = 0;
        compareRectangleSound = rectangleList[runningPosRectangleSoundList];
        lastRectanglePos = maximumRecAttachParent;
        for (int i = 0; i < 4; i++)
        {
            transparentRecs[i].transform.position = new Vector2(-15, -25);
        }
        
        // Runs once per round; in custom mode the stars are already 3, so this only sets the flag.
        if (!isAlreadyAnimatedStar)
        {
            forceAnimateStars();
            isAlreadyAnimatedStar = true;
        }
        circleScale.transform.position = new Vector2(-15, -15);
        posCheckTouch = 0;
        animateTextEndlessChallenge();
        speed *= 1.15f;
        // The audio gets the same 1.15 factor as the scroll speed.
        mAudio.reset(1.15f);
        copyRec();
    }

    /// <summary>
    /// Before start it only watches for a tap on the start button. After start, it scrolls the
    /// board, handles new taps, and calls reuseRectangleAndPosition every frame until gameover
    /// clears the start flag.
    /// </summary>
    private void Update()
    {
        if (RectangleParent.isGameStart)
        {
            if (!RectangleParent.isGameOver)
            {
                var mouseDown = Input.GetMouseButton(0) || Input.touchCount > 0;
                // At speed 9 and 60 frames per second, this is about 0.15 world units per frame.
                var deltaY = speed * Time.smoothDeltaTime;
                // The board stops only when the audio has ended and the last row is gone; on that
                // frame reset loops the song and nothing moves.
                var isStopping = mAudio.isEnd() && isEndSong;
                if (!isStopping)
                {
                    var movement = Vector3.up * deltaY;
                    // Subtracting moves the board down; the negative speed set on a miss moves it
                    // up.
                    transform.position = transform.position - movement;
                }
                else
                {
                    reset();
                }
                // Zeroed so the tap tests below use no vertical offset.
                deltaY = 0;
                if (mouseDown)
                {
                    // Mouse input has no touches, so its one pass reads the mouse as a touch that
                    // begins when the button goes down.
                    var n = Math.Max(Input.touchCount, 1);
                    for (int i = 0; i < n; i++)
                    {
                        // Only the three lowest tappable tiles are tested, lowest first, and the
                        // first one whose box holds the tap wins.
                        int size = Math.Min(rectanglesExtra.Count, 3);
                        Touch touch = i < Input.touchCount ? Input.touches[i]
                            : new Touch { position = Input.mousePosition, phase = Input.GetMouseButtonDown(0) ? TouchPhase.Began : TouchPhase.Stationary };

                        // Only touches that begin this frame count, so a held finger cannot score
                        // a second tile.
                        if (touch.phase != TouchPhase.Began)
                        {
                            continue;
                        }
                        Vector2 input = new Vector2(touch.position.x, touch.position.y);
                        Vector2 mouseCache = Camera.main.ScreenToWorldPoint(input);
                        GameObject o = null;
                        Rectangle rec = null;
                        for (int j = 0; j < size; j++)
                        {
                            GameObject obj = rectanglesExtra[j];
                            Vector2 position = obj.transform.position;
                            Rectangle recChecking = obj.GetComponentInChildren<Rectangle>();
                            // The hit box runs from the tile's bottom to 5/8 of a tile above its
                            // top.
                            if (isCollisionExtra(mouseCache, position, extraSpaceCheck, recChecking.heightRecInWorld))
                            {
                                o = obj;
                                rec = recChecking;
                                break;
                            }
                        }
                        // Tile hit: any touched tile resumes audio that reuseRectangleAndPosition
                        // may have paused.
                        if (rec)
                        {
                            mAudio.resume();
                            if (rec.isHit)
                            {
                                continue;
                            }
                            Vector3 newPosition = o.transform.position;
                            rec.isHit = true;
                            // Leaves a marker where the tile was, then moves the tile 40 units
                            // left with the same y and drops it from the tappable list.
                            transparentRecs[currentTransparentPos].transform.position = newPosition;
                            transparentRecs[currentTransparentPos].transform.localScale = new Vector2(scaleX, scaleY);
                            currentTransparentPos++;
                            o.transform.position = new Vector3(rec.transform.position.x - 40, rec.transform.position.y, rec.transform.position.z);
                            rectanglesExtra.Remove(o);
                            initScore(1);
                            posCheckTouch++;
                            if (currentTransparentPos >= 4)
                            {
                                currentTransparentPos = 0;
                            }
                        }
                        else
                        {
                            // Missed tap: this block looks for a row whose height band holds the
                            // tap in a different column, and decides whether that counts as a
                            // wrong tap.
                            if (Input.GetMouseButtonDown(0))
                            {
                                GameObject currentEnter = null;
                                int sizeRecs = rectangles.Count;
                                int sizeTransparent = Math.Min(sizeRecs, transparentRecs.Length);
                                // Rows are walked from the bottom. For the first four, a tap on a
                                // marker stops the search with no penalty. A row whose band holds
                                // the tap but whose column matches is skipped.
                                for (int j = 0; j < sizeRecs; j++)
                                {
                                    GameObject obj = rectangles[j];
                                    if (j < sizeTransparent)
                                    {
                                        var transObj = transparentRecs[j];
                                        Vector2 transPosition = transObj.transform.position;
                                        if (isCollision(mouseCache, transPosition, deltaY, orginalBoundTransparentRec.size.y * transObj.transform.localScale.y))
                                        {
                                            break;
                                        }
                                    }
                                    rec = obj.transform.gameObject.GetComponentInChildren<Rectangle>();
                                    Vector2 position = obj.transform.position;
                                    float minY = mouseCache.y;
                                    float maxY = position.y + rec.heightRecInWorld;
                                    if (minY > obj.transform.position.y + deltaY && minY < maxY + deltaY)
                                    {
                                        if (isCollisionX(mouseCache, obj.transform.position))
                                        {
                                            continue;
                                        }
                                        currentEnter = obj;
                                    }
                                    //Handle user tap wrong rows.
                                    if (j >= sizeTransparent && currentEnter)
                                    {
                                        rec = currentEnter.transform.gameObject.GetComponentInChildren<Rectangle>();
                                        // Snaps the tap to the left edge of its column: with width
                                        // 5.625 and tap x 0.3, (0.3 + 2.8125) / 1.40625 ≈ 2.21,
                                        // which truncates to 2, and 2 × 1.40625 − 2.8125 = 0.
                                        float centerX = (int)((mouseCache.x + worldWidth / 2) / defaultWidth) * defaultWidth - worldWidth / 2;
                                        errorRec.transform.position = new Vector2(centerX, currentEnter.transform.position.y);
                                        errorRec.transform.localScale = new Vector2(defaultWidth / orginalBoundTransparentRec.size.x,
                                            rec.heightRecInWorld / orginalBoundTransparentRec.size.y);
                                        gameover(true);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // Still runs after a missed tile while the 0.5 s game over delay plays out, because
            // the start flag is cleared only in gameover.
            reuseRectangleAndPosition();
        }
        else
        {
            if (Input.GetMouseButtonDown(0) && !RectangleParent.isGameOver)
            {
                Vector2 mouseCache = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector2 position = btnStart.transform.position;
                // isBtnStartPressed blocks a second start until resetEverything clears it.
                if (isCollision(mouseCache, position, 0, btnStart.bounds.size.y) && !isBtnStartPressed)
                {
                    startGame();
                    isBtnStartPressed = true;
                }
            }
        }
    }

    private void startGame()
    {
        footer.gameObject.GetComponent<Animator>().SetTrigger("SlideOut");
        btnStart.gameObject.GetComponent<Animator>().SetTrigger("Pressed");
        StartCoroutine(coroutineGameStart());
    }

    /// <summary>
    /// Audio and the start flag wait 0.2 s after the press.
    /// </summary>
    private IEnumerator coroutineGameStart()
    {
        yield return new WaitForSeconds(0.2f);
        mAudio.play();
        RectangleParent.isGameStart = true;
    }

    /// <summary>
    /// Half-open box with position as its lower-left corner, one column wide and heightRec tall,
    /// with top and bottom both raised by delta.
    /// </summary>
    private bool isCollision(Vector2 mouseCache, Vector2 position, float delta, float heightRec)
    {
        return (mouseCache.x >= position.x
            && mouseCache.x < position.x + defaultWidth
            && mouseCache.y >= position.y + delta
            && mouseCache.y < (position.y + heightRec + delta));
    }

    /// <summary>
    /// Unlike isCollision, the bottom edge is not moved, and the top goes 5 × delta higher; with
    /// delta 0.3125 that is 1.5625 units.
    /// </summary>
    private bool isCollisionExtra(Vector2 mouseCache, Vector2 position, float delta, float heightRec)
    {
        return (mouseCache.x >= position.x
            && mouseCache.x < position.x + defaultWidth
            && mouseCache.y >= position.y
            && mouseCache.y < (position.y + heightRec + 5 * delta));
    }
    private bool isCollisionX(Vector2 mouseCache, Vector2 position)
    {
        return (mouseCache.x >= position.x
            && mouseCache.x < position.x + defaultWidth);
    }

    private bool isCollisionY(Vector2 mouseCache, Vector2 position, float delta, float heightRec)
    {
        return (mouseCache.y >= position.y + delta
            && mouseCache.y < (position.y + heightRec + delta));
    }

    /// <summary>
    /// Runs every fourth frame. If the bottom row has scrolled out, it retires that row and brings
    /// in the next one, then pauses the audio when the lowest unhit tile has dropped too low.
    /// </summary>
    private void reuseRectangleAndPosition()
    {
        // After the song ends this always returns early, so no rows move through the lists until a
        // reset.
        if(isEndSong || countFrame < desireUseNextFrame)
        {
            countFrame++;
            return;
        }
        countFrame = 0;
        GameObject gObject = rectangles[0];
        if (isHidden(gObject, compareRectangleSound))
        {
            rectangles.Remove(gObject);
            // The list can empty only after rows stop being added, which happens once
            // isGoingEndSong returns early below.
            isEndSong = rectangles.Count == 0;
            // How far the board has scrolled: stored y minus current y. With a stored y of −2 and
            // a current y of −7, this is 5, so a next row stored at 13.6 is placed at 8.6.
            var deltaY = compareRectangleSound.position.y - gObject.transform.position.y;
            posCheckTouch = Math.Max(posCheckTouch - 1, 0);

            RectangleSound rs = rectangleList[lastRectanglePos];
            if (btnStart.gameObject.activeSelf)
            {
                btnStart.gameObject.SetActive(false);
            }
            if (mAudio.isGoingEndSong()) return;

            // Rows added here always take the single pool at default height; only
            // resetRectanglePosition places long tiles.
            if (selectedPosRec >= maximumObjRecs) selectedPosRec = 0;
            GameObject use = recPrefabs[selectedPosRec];
            use.transform.position = new Vector3(rs.position.x, rs.position.y - deltaY, rs.position.z);
            use.transform.localScale = new Vector2(scaleX, scaleY);
            Rectangle recScript = use.GetComponent<Rectangle>();
            recScript.init(defaultHeight);
            rectangles.Add(use);
            // New rows are tappable at once, and rectanglesExtra keeps them in the same bottom-up
            // order.
            rectanglesExtra.Add(use);
            selectedPosRec++;
            runningPosRectangleSoundList++;
            lastRectanglePos++;
            compareRectangleSound = rectangleList[runningPosRectangleSoundList];
            maximumScore++;
        }

        GameObject first = null;
        Rectangle recScriptFirst = null;
        // Finds the lowest unhit tile from posCheckTouch. If all are hit, the last tile checked is
        // hit and nothing pauses; if there is nothing to check, the reference stays null.
        for (int i = rectangles.Count, j = posCheckTouch; j < i; j++)
        {
            first = rectangles[j];
            recScriptFirst = first.GetComponent<Rectangle>();
            if (!recScriptFirst.isHit)
            {
                break;
            }
        }
        if (recScriptFirst != null && !recScriptFirst.isHit && mAudio.isDefaultSpeed())
        {
            // The audio pauses when that tile's top drops below y −0.5, and only while the audio
            // runs at default speed; a later tap on a tile resumes it.
            if (first.transform.position.y + defaultHeight < -0.5f)
            {
                mAudio.pause();
            }
        }
    }

    /// <summary>
    /// Parks both glow circles off screen.
    /// </summary>
    private void resetPositionCircleGlow()
    {
        circleGlow.transform.position = new Vector2(-10, -25);
        emptyGlowCircle.transform.position = new Vector2(-10, -25);
    }

    private void setPositionCircleGlow(Vector3 vector)
    {
        circleGlow.transform.position = vector;
        emptyGlowCircle.transform.position = vector;
    }

    /// <summary>
    /// True once the row's top, y plus rows × tile height, is below y −orthographicSize. Before
    /// returning, an unhit tile ends the game and a hit tile is reset. Long rows keep the Rectangle
    /// on a child.
    /// </summary>
    private bool isHidden(GameObject obj, RectangleSound rs)
    {
        if (obj.transform.position.y + rs.heightRectangleInRow * defaultHeight < -Camera.main.orthographicSize)
        {
            var recScript = obj.GetComponent<Rectangle>();
            if (rs.heightRectangleInRow == 1)
            {
                if (recScript && !isGameOver(recScript))
                {
                    recScript.reset();
                }
            }
            else
            {
                recScript = obj.GetComponentInChildren<Rectangle>();
                if (recScript && !isGameOver(recScript))
                {
                    recScript.reset();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Not a pure test: an unhit tile moves the error tile onto it, reverses the scroll, and
    /// schedules game over. At speed −8, the board rises about 4 units during the 0.5 s delay.
    /// </summary>
    private bool isGameOver(Rectangle rec)
    {
        if (!rec.isHit)
        {
            errorRec.transform.position = rec.transform.position;
            errorRec.transform.localScale = new Vector2(defaultWidth / orginalBoundTransparentRec.size.x,
                rec.heightRecInWorld / orginalBoundTransparentRec.size.y);
            speed = -8;
            StartCoroutine(delayGameOver());
            return true;
        }
        return false;
    }

    IEnumerator delayGameOver()
    {
        studioEvent.playOneShot("event:/Sound/MainNotes/gameover");
        yield return new WaitForSeconds(0.5f);
        gameover(false);
    }

    /// <summary>
    /// The flag check lets only the first call through, whether it comes from a wrong tap or from
    /// the delayed missed-tile path; the missed-tile path has already played the sound.
    /// </summary>
    void gameover(bool shoudPlaySound)
    {
        if (RectangleParent.isGameOver == false)
        {
            RectangleParent.isGameOver = true;
            RectangleParent.isGameStart = false;
            GameStats.updateNumberStarReach(numberStarsReach);
            showScore();
            if (shoudPlaySound)
            {
                studioEvent.playOneShot("event:/Sound/MainNotes/gameover");
            }
            mAudio.stop();
            StartCoroutine(waitingfor(0.8f));
        }
    }

    /// <summary>
    /// After the wait, the score is saved only if the game is still over, then the ad and the game
    /// over state follow.
    /// </summary>
    IEnumerator waitingfor(float second)
    {
        yield return new WaitForSeconds(second);
        if (RectangleParent.isGameOver)
        {
            GameStats.setCurrentScore(score);
        }
        adsHelper.showAds();
        var testScript = GetComponentInParent<TestScript>();
        testScript.starGameOverState();
        btnStart.gameObject.SetActive(false);
    }

    /// <summary>
    /// The score always rises, but the text and animation refresh at most once per 0.5 s. Taps at
    /// 10.0, 10.2 and 10.6 s refresh at 10.0 and 10.6, and the last refresh shows all three points;
    /// showScore writes the final value at game over.
    /// </summary>
    public void initScore(int deltaScore)
    {
        score += deltaScore;
        if (Time.time - timeLastTriggerScore > 0.5f)
        {
            timeLastTriggerScore = Time.time;
            animScoreText.SetTrigger("Score");
            mScoreText.text = score.ToString();
            doAnimateStars();
        }
    }

    private void showScore()
    {
        mScoreText.text = score.ToString();
    }

    /// <summary>
    /// Only normal mode earns stars from score, and only until forceAnimateStars has run this
    /// round.
    /// </summary>
    private void doAnimateStars()
    {
        if(isAlreadyAnimatedStar)
        {
            return;
        }
        if (!playingSong.isPlayCustomSpeedMode)
        {
            int numberStarCollected = playingSong.getNumberStarCollectedBaseCurrentScore(score);
            if (numberStarCollected > numberStarsReach)
            {
                numberStarsReach = numberStarCollected;
                StartCoroutine(animateStars());
            }
        }
    }

    /// <summary>
    /// Used at the first loop end, so finishing the song always yields at least three stars.
    /// </summary>
    private void forceAnimateStars()
    {
        if (numberStarsReach < 3)
        {
            numberStarsReach = 3;
            StartCoroutine(animateStars());
        }
    }

    private void checkAndIncreaseCrowns()
    {
        // Crowns top out at numberStarsReach 6, three crowns; from 3 to 5 each finished loop adds
        // one.
        if (numberStarsReach >= 3 && numberStarsReach < 6)
        {
            numberStarsReach = numberStarsReach + 1;
            GameStats.updateNumberStarReach(numberStarsReach);
            StartCoroutine(animateCrowns());
        }
    }

    private void animateTextEndlessChallenge()
    {
        if (shouldAnimatedEndlessText && !endlessTextAnim.gameObject.activeSelf)
        {
            endlessTextAnim.gameObject.SetActive(true);
            endlessTextAnim.SetTrigger("Display");
            StartCoroutine(disableEndlessText());
            shouldAnimatedEndlessText = false;
        }
    }

    IEnumerator disableEndlessText()
    {
        yield return new WaitForSeconds(2f);
        endlessTextAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// One star uses the three-slot panel starting at slot 1, two stars use the second panel from
    /// slot 0, and three stars use slots 0 to 2. Each slot plays in turn, 0.2 s apart, and the
    /// panel hides after 4 s.
    /// </summary>
    IEnumerator animateStars()
    {
        int posStart = numberStarsReach == 1 ? 1 : 0;
        if (numberStarsReach != 2)
        {
            starsHighScore.gameObject.SetActive(true);
            Animator[] anims = starsHighScore.GetComponentsInChildren<Animator>();
            for (int i = posStart; i < posStart + numberStarsReach; i++)
            {
                var anim = anims[i];
                anim.SetTrigger("Pressed");
                yield return new WaitForSeconds(0.2f);
            }
        }
        else
        {
            starsHighScoreTwo.gameObject.SetActive(true);
            Animator[] anims = starsHighScoreTwo.GetComponentsInChildren<Animator>();
            for (int i = posStart; i < posStart + numberStarsReach; i++)
            {
                var anim = anims[i];
                anim.SetTrigger("Pressed");
                yield return new WaitForSeconds(0.2f);
            }
        }

        if (numberStarsReach > 0)
        {
            playOneshotSound(numberStarsReach);
        }
        StartCoroutine(coroutineHideStarsAndCrowns());
    }

    IEnumerator animateCrowns()
    {
        // Crowns are numberStarsReach − 3: one crown shows in slot 1, two use the second panel,
        // and three fill slots 0 to 2.
        int posStart = (numberStarsReach - 3) == 1 ? 1 : 0;
        int numberCrowns = numberStarsReach - 3;
        if (numberCrowns != 2)
        {
            crownsHighScore.gameObject.SetActive(true);
            Animator[] anims = crownsHighScore.GetComponentsInChildren<Animator>();
            for (int i = posStart; i < posStart + numberCrowns; i++)
            {
                var anim = anims[i];
                anim.SetTrigger("Pressed");
                yield return new WaitForSeconds(0.2f);
            }
        }
        else
        {
            crownsHighScoreTwo.gameObject.SetActive(true);
            Animator[] anims = crownsHighScoreTwo.GetComponentsInChildren<Animator>();
            for (int i = posStart; i < posStart + numberCrowns; i++)
            {
                var anim = anims[i];
                anim.SetTrigger("Pressed");
                yield return new WaitForSeconds(0.2f);
            }
        }

        if (numberStarsReach > 0)
        {
            playOneshotSound(numberStarsReach);
        }
        StartCoroutine(coroutineHideStarsAndCrowns());
    }

    private IEnumerator coroutineHideStarsAndCrowns()
    {
        yield return new WaitForSeconds(4f);
        hideStarsAndCrowns();
    }

    private void hideStarsAndCrowns()
    {
        starsHighScore.gameObject.SetActive(false);
        crownsHighScore.gameObject.SetActive(false);
        starsHighScoreTwo.gameObject.SetActive(false);
        crownsHighScoreTwo.gameObject.SetActive(false);
    }

    /// <summary>
    /// Picks the sound by numberStars mod 3: remainder 1 plays PassPageOne, 2 plays PassPageTwo,
    /// and 0 plays PassPageThree, so 4 plays One and 6 plays Three.
    /// </summary>
    private void playOneshotSound(int numberStars)
    {
        string path1 = "event:/Sound/MainNotes/PassPageOne";
        string path2 = "event:/Sound/MainNotes/PassPageTwo";
        string path3 = "event:/Sound/MainNotes/PassPageThree";
        string path;
        if (numberStars % 3 == 1)
        {
            path = path1;
        }
        else if (numberStars % 3 == 2)
        {
            path = path2;
        }
        else
        {
            path = path3;
        }
        studioEvent.playOneShot(path);
    }

    /// <summary>
    /// Records the tile for a finger only when the touch begins, replacing any earlier entry; the
    /// last argument is not read.
    /// </summary>
    private bool captureTouch(Rectangle rec, Touch touch, bool isLongRect)
    {
        if (touch.phase == TouchPhase.Began)
        {
            dictionary[touch.fingerId] = rec;
            return true;
        }
        return false;
    }

    /// <summary>
    /// True unless this finger is recorded as pressing exactly this tile.
    /// </summary>
    private bool shouldIgnoreThisTouch(Rectangle recScript, Touch touch)
    {
        Rectangle recCache = getRectangleBaseFingerId(touch.fingerId);
        if (recCache == null || recCache != recScript)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// On end or cancel, returns true whenever the finger is known. The entry is removed, and the
    /// glow is parked for a long tile, only if the tile still exists; otherwise the entry stays.
    /// </summary>
    private bool touchUp(Touch touch)
    {
        if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
        {
            if (dictionary.ContainsKey(touch.fingerId))
            {
                Rectangle rec = dictionary[touch.fingerId];
                if (rec)
                {
                    if (rec is LongRectangle) {
                        resetPositionCircleGlow();
                    }
                    dictionary.Remove(touch.fingerId);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns null for a finger with no recorded tile.
    /// </summary>
    public Rectangle getRectangleBaseFingerId(int fingerId)
    {
        if (dictionary.ContainsKey(fingerId))
        {
            return dictionary[fingerId];
        }
        return null;
    }
}
