using System;
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AnimationTests : GameTest
{
    /// <summary>
    /// Every animator must wait out its delay before its first change, then keep repeating until it
    /// is stopped.
    /// </summary>
    [Theory]
    [InlineData(typeof(SpriteColorAnimator))]
    [InlineData(typeof(TransformPunchScaleAnimator))]
    [InlineData(typeof(TransformPositionAnimator))]
    [InlineData(typeof(TransformScaleAnimator))]
    [InlineData(typeof(UIImageColorAnimator))]
    [InlineData(typeof(UIImageSpriteAnimator))]
    [InlineData(typeof(UIRectTransformAnchoredPositionAnimator))]
    [InlineData(typeof(UITextColorAnimator))]
    public void AnimatorsAnimateAfterTheirDelayAndRepeatUntilStopped(Type type)
    {
        Start();
        Run("click Barber ActivateDropOffZone", "wait 1");
        // The scene's drop-off zone and cross promotion animators; the others are added as the host would.
        Component animator = GameScene.Named(type == typeof(SpriteColorAnimator) ? "DropOff" : "CrossPromotion").GetComponent(type) ?? NewAnimator(type);
        // Cycles compares against the state at its own start, so each animator is stopped and left
        // for 2 s first. The first start frame then measures the delay.
        Run("click " + animator.name + " StopAnimation", "wait 2", "click " + animator.name + " StartAnimation");

        List<int> cycles = Cycles(animator.gameObject, 6);
        // 6 s gives 360 frames. Three or more starts show the loop repeats, and a first start at
        // frame 28 or later is a delay of about half a second. On failure the message lists the
        // frames.
        Assert.True(cycles.Count >= 3 && cycles[0] >= 28, string.Join(",", cycles));
        // Deactivated while animating, then shown and started again.
        animator.gameObject.SetActive(false);
        Run("wait 2");
        animator.gameObject.SetActive(true);
        Run("click " + animator.name + " StartAnimation");
        Assert.NotEmpty(Cycles(animator.gameObject, 3));
        Run("click " + animator.name + " StopAnimation", "wait 1");
        // Once stopped, the object keeps the state it has at the start of these 4 s, so no start
        // may be found.
        Assert.Empty(Cycles(animator.gameObject, 4));

        // With repeating turned off, one run must be the only start in 6 s.
        GameScene.Set(animator, "_repeat", false);
        Run("click " + animator.name + " StartAnimation");
        Assert.Single(Cycles(animator.gameObject, 6));
    }

    [Fact]
    public void AndroidNativeButtonRipplesFromThePointerInRealTime()
    {
        Start();
        // The button stays inactive until the circle and colours are set, because Unity runs Awake
        // and OnEnable only once the object is active.
        GameObject button = Inactive("RippleButton");
        Image circle = new GameObject("Circle", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
        circle.transform.SetParent(button.transform, false);
        UIButtonAndroidNativeAnimation ripple = button.AddComponent<UIButtonAndroidNativeAnimation>();
        GameScene.Set(ripple, "_circleImage", circle);
        GameScene.Set(ripple, "_pressedColor", new Color(0, 0, 1, 0.5f));
        button.SetActive(true);
        // The pause screen sets Time.timeScale to 0, so the ripple can only progress here on
        // unscaled time.
        Run("click UIController UIGame", "click UIController UIHide", "click UIController UIPause");

        Assert.Equal(Vector3.zero, circle.transform.localScale);
        // The pointer lands 30 right and 20 down from the button's position, and the circle must
        // be centred there.
        ripple.OnPointerDown(new PointerEventData((Vector2)button.transform.position + new Vector2(30, -20)));
        Run("wait 0.25");
        Assert.Equal(new Vector2(30, -20), ((RectTransform)circle.transform).anchoredPosition);
        // At 0.25 s the ripple is midway: partly grown and partly faded from the pressed colour.
        Assert.InRange(circle.transform.localScale.x, 0.2f, 0.95f);
        Assert.InRange(circle.color.a, 0.05f, 0.8f);
        Run("wait 0.3");
        // By 0.55 s it has finished at full size, in the pressed hue with zero alpha.
        Assert.Equal(Vector3.one, circle.transform.localScale);
        Assert.Equal(new Color(0, 0, 1, 0), circle.color);

        // A non-interactable button ignores presses, so the circle keeps its finished scale.
        button.GetComponent<Button>().interactable = false;
        ripple.OnPointerDown(new PointerEventData(Vector2.zero));
        Run("wait 0.25");
        Assert.Equal(Vector3.one, circle.transform.localScale);
    }

    [Fact]
    public void FloatingTextRisesFadesAndReturnsToItsPool()
    {
        Start();
        Run("click UIController UIGame");
        Transform container = GameScene.Named("Text Container").transform;
        PoolController.Instance.DisplayText("Hello", 40, Color.red, Find<UIGame>().transform, Vector2.zero, UITextMiscAnimateAndPool.AnimationType.PositionToUp);
        TextMeshProUGUI text = Find<UITextMiscAnimateAndPool>().GetComponent<TextMeshProUGUI>();
        RectTransform rect = (RectTransform)text.transform;

        Assert.Equal(("Hello", 40f, Find<UIGame>().transform, Vector2.zero), (text.text, text.fontSize, rect.parent, rect.anchoredPosition));
        // Taking one text leaves 9 of the 10 in the container, and returning it makes 10 again.
        Assert.Equal(9, container.childCount);
        Run("wait 0.5");
        // Half a second in, the text has risen between 20 and 90 units and is partly faded.
        Assert.InRange(rect.anchoredPosition.y, 20, 90);
        Assert.InRange(text.alpha, 0.1f, 0.9f);
        Run("wait 0.6");
        Assert.Equal((container, false, 10), (rect.parent, text.gameObject.activeSelf, container.childCount));
    }

    [Fact]
    public void PoolsHandOutFromTheirContainerGrowWhenEmptyAndTakeEverythingBack()
    {
        Start();
        Run("click UIController UIGame", "click UIController UIHide");
        Transform texts = GameScene.Named("Text Container").transform;
        Transform customers = GameScene.Named("Customer Container").transform;
        // One of the five pooled customers is already out waiting.
        Assert.Equal(4, customers.childCount);

        // Eleven is one more than the container holds, so the pool has to grow.
        for (int i = 0; i < 11; i++)
        {
            PoolController.Instance.DisplayText("Hi", 40, Color.red, Find<UIGame>().transform, Vector2.zero, UITextMiscAnimateAndPool.AnimationType.PositionToUp);
        }
        Assert.Equal(11, FindObjectsOfType<UITextMiscAnimateAndPool>().Length);
        Assert.Equal(0, texts.childCount);
        PoolData pool = ((Dictionary<PoolController.PoolType, PoolData>)Get(PoolController.Instance, "_poolDictionary"))[PoolController.PoolType.Text];
        // With growth turned off, an empty pool hands out null, and DisplayText then shows nothing
        // rather than failing.
        pool.CanGrow = false;
        Assert.Null(PoolController.Instance.GetPooledObject(PoolController.PoolType.Text));
        PoolController.Instance.DisplayText("Hi", 40, Color.red, Find<UIGame>().transform, Vector2.zero, UITextMiscAnimateAndPool.AnimationType.PositionToUp);
        Assert.Equal(11, FindObjectsOfType<UITextMiscAnimateAndPool>().Length);

        PoolController.Instance.ReturnAllPooledObjects(PoolController.PoolType.Text);
        // Returning only the text pool leaves the customer pool untouched.
        Assert.Equal((11, 0, 4), (texts.childCount, FindObjectsOfType<UITextMiscAnimateAndPool>().Length, customers.childCount));
        PoolController.Instance.ReturnAllPooledObjects();
        Assert.Equal((5, 0), (customers.childCount, FindObjectsOfType<Customer>().Length));
    }

    [Fact]
    public void PublishChecksLogAnErrorForEachEmptyField()
    {
        Start();
        string check = "click GameController CheckGameControllerBeforePublish";
        string checkMarketing = "click UIMarketingController CheckUIMarketingControllerBeforePublish";
        // With the scene as set up, only the two UWP IDs are empty.
        Run(check, checkMarketing);
        AssertBuildErrors("UWP Microsoft Advertising Banner Ad Unit ID", "UWP Microsoft Advertising Banner Application ID");

        // Null and "" both count as empty.
        GameScene.Set(Find<GameController>(), "_defaultIconRoundedSprite", null);
        GameScene.Set(Find<GameController>(), "_androidURL", "");
        GameScene.Set(Find<GameController>(), "_iOSURL", null);
        var games = (Dictionary<UIMarketingController.CrossPromotionGameNameType, CrossPromotionGameData>)Get(Find<UIMarketingController>(), "_crossPromotionGameDataDictionary");
        games.Values.Last().IOSURL = "";
        Run(check, checkMarketing);
        // Fragments must match the errors in log order. "Ad Unit ID" and "Application ID" still
        // match the two UWP errors.
        AssertBuildErrors("Default Icon Rounded", "Ad Unit ID", "Application ID", "Android store page URL", "iOS store page URL", "Game Data has an empty field");

        // An empty dictionary gives one error of its own instead of per-field ones.
        games.Clear();
        Run(checkMarketing);
        AssertBuildErrors("Game Dictionary is empty");
    }

    [Fact]
    public void DemoLogsDrawsWeightedEnemiesAndShakesTheCameraOnceAtATime()
    {
        Start();
        Run("click Demo FirstDemoMethod", "click Demo SecondDemoMethod");
        string[] lines = Log.ToString().Split(Environment.NewLine);
        Assert.Contains("demo", lines);
        // The seed set in GameTest makes these 100 weighted draws repeatable. Weaker enemies must
        // come up more often.
        int[] enemies = new[] { "Weak Enemy", "Medium Enemy", "Hard Enemy" }.Select(enemy => lines.Count(line => line == enemy)).ToArray();
        Assert.Equal(100, enemies.Sum());
        Assert.True(enemies[0] > enemies[1] && enemies[1] > enemies[2], string.Join(",", enemies));

        Transform camera = Camera.main.transform;
        Vector3 rest = camera.position;
        Run("click Demo ThirdDemoMethod");
        Assert.NotEqual(rest, camera.position);
        // A call during a running shake must not start another. 0.1 s later the camera is back at
        // rest, and only a call after that moves it again.
        Run("wait 0.2", "click Demo ThirdDemoMethod", "wait 0.1");
        Assert.Equal(rest, camera.position);
        Run("click Demo ThirdDemoMethod");
        Assert.NotEqual(rest, camera.position);
    }

    [Fact]
    public void GamePadArrowsSetAndClearTheirFlag()
    {
        Start();
        foreach (string arrow in new[] { "Left", "Right", "Up", "Down" })
        {
            Run("click UIGamePad " + arrow + "ArrowDown");
            Assert.Equal(arrow, PressedArrows());
            Run("click UIGamePad " + arrow + "ArrowReleased");
            Assert.Equal("", PressedArrows());
        }
    }

    [Fact]
    public void PauseFreezesGameTimeWhileTheUIRunsInRealTime()
    {
        Start();
        Run("click UIController UIGame", "click UIController UIHide", "click Barber ActivateDropOffZone");
        // The third strike: the cab asks for the continue screen 2 s (game time) later.
        GameScene.Set(Find<PlayerController>(), "_playerStrikeCounter", 3);
        GameScene.Set(Find<PlayerController>(), "_gameOver", true);
        // Pausing 0.6 s after the third strike leaves 1.4 s of the 2 s delay to run.
        Run("wait 0.6", "click UIController UIPause");
        SpriteRenderer zone = GameScene.Named("DropOff").GetComponent<SpriteRenderer>();
        Color zoneColor = zone.color;
        int customers = FindObjectsOfType<Customer>().Length;

        // Four seconds of real time, well past the 1.4 s left, must change nothing while paused.
        Run("wait 4");
        Assert.Equal((UIController.UIType.Pause, 0f), (ActiveUI, Time.timeScale));
        Assert.Equal(Vector2.zero, ((RectTransform)Find<UIPause>().transform.GetChild(0)).anchoredPosition);
        Assert.Equal((zoneColor, customers), (zone.color, FindObjectsOfType<Customer>().Length));

        // The resume countdown lasts about 3 s of real time: still running at 2.9 s, over by 3.1
        // s.
        Run("click UIController UIHide", "wait 2.9");
        Assert.Equal(UIController.UIType.Countdown, ActiveUI);
        Run("wait 0.2");
        Assert.Equal((UIController.UIType.Game, 1f), (ActiveUI, Time.timeScale));
        Assert.NotEqual(zoneColor, zone.color);
        // After 1.5 s of game time the remaining 1.4 s has passed, so the continue screen opens.
        Run("wait 1.5");
        Assert.Equal(UIController.UIType.GameContinue, ActiveUI);
    }

    /// <summary>
    /// The object is built under the canvas and left inactive, so callers can set private fields
    /// before Awake runs.
    /// </summary>
    private static GameObject Inactive(string name)
    {
        GameObject gameObject = new GameObject(name, typeof(RectTransform));
        gameObject.SetActive(false);
        gameObject.transform.SetParent(GameScene.Named("Canvas").transform, false);
        return gameObject;
    }

    // A new animator with something to animate to.
    private static Component NewAnimator(Type type)
    {
        GameObject gameObject = Inactive(type.Name);
        Component animator = gameObject.AddComponent(type);
        // Each value is set only on types that declare that field.
        foreach ((string field, object value) in new (string, object)[] { ("_animationPosition", new Vector2(0, 50)), ("_animationScale", new Vector2(2, 2)), ("_animationSprite", new Sprite { name = "Pressed" }) })
        {
            if (type.GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic) != null)
            {
                GameScene.Set(animator, field, value);
            }
        }
        gameObject.SetActive(true);
        return animator;
    }

    // The frames at which the object starts to move, scale, change colour or sprite, after at least half a second at rest.
    private static List<int> Cycles(GameObject gameObject, float seconds)
    {
        // A change in position, scale, graphic colour, image sprite or sprite colour all count.
        Func<string> state = () => $"{gameObject.transform.position} {gameObject.transform.localScale} {gameObject.GetComponent<Graphic>()?.color} {gameObject.GetComponent<Image>()?.sprite} {gameObject.GetComponent<SpriteRenderer>()?.color}";
        string rest = state();
        List<int> starts = new List<int>();
        // Frames run at 60 per second. A frame away from the rest state counts as a new start only
        // after more than 30 frames at rest, and starting at -100 lets frame 0 count. Changes on
        // frames 28–60 and 150–180 give [28, 150].
        int last = -100;
        for (int frame = 0; frame < seconds * 60; frame++)
        {
            PlayerLoop.Step();
            if (state() != rest)
            {
                if (frame - last > 30)
                {
                    starts.Add(frame);
                }
                last = frame;
            }
        }
        return starts;
    }

    // The build errors logged since the last call, one a fragment, in order.
    private void AssertBuildErrors(params string[] fragments)
    {
        string[] errors = Log.ToString().Split(Environment.NewLine).Where(line => line.StartsWith("Error: Build Error")).ToArray();
        // Clearing the log makes the next call see only new errors.
        Log.GetStringBuilder().Clear();
        Assert.Equal(fragments.Length, errors.Length);
        // The counts must match exactly, and each fragment must appear in the error at the same
        // position.
        Assert.All(fragments.Zip(errors), pair => Assert.Contains(pair.First, pair.Second));
    }

    private static string PressedArrows()
    {
        UIGamePad pad = Find<UIGamePad>();
        return string.Concat(new[] { "Left", "Right", "Up", "Down" }.Where(arrow => (bool)pad.GetType().GetProperty("GamePad" + arrow + "ArrowDown").GetValue(pad)));
    }

    private static T[] FindObjectsOfType<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType<T>();
}
