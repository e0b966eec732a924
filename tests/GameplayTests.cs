/*
 * Plays the cab game through the host's text commands and checks what the player sees and scores.
 * Most tests call Start and then Play, so the tutorial is closed and the game screen is active.
 * The helpers move the cab by setting its transform and running one short wait, so collisions
 * happen without any steering. Get and Set read and write private fields by name, so a renamed
 * field breaks these tests rather than the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AdNetwork;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using UIType = UIController.UIType;

public class GameplayTests : GameTest
{
    /// <summary>
    /// This is looked up on each use because every test builds a new scene.
    /// </summary>
    private static PlayerController Cab => Find<PlayerController>();

    /// <summary>
    /// Private list read by name; the tests treat image i turning red as strike i+1.
    /// </summary>
    private static List<Image> StrikeImages => (List<Image>)Get(Cab, "_strikeImageList");

    /// <summary>
    /// Keeps only the customers whose private _isInCab flag is false, that is, those still waiting.
    /// </summary>
    private static Customer[] Waiting() => UnityEngine.Object.FindObjectsOfType<Customer>().Where(c => !(bool)Get(c, "_isInCab")).ToArray();

    private static Transform BuildingOf(Building.BuildingType type) => GameScene.Named(type.ToString()).transform;

    /// <summary>
    /// The building's first child is used as its drop-off zone, which the tests expect to be active
    /// only while a passenger is headed there.
    /// </summary>
    private static GameObject DropOffZone(Building.BuildingType type) => BuildingOf(type).GetChild(0).gameObject;

    /// <summary>
    /// Skips Null and the customer's own destination, in enum order, so index 0 and index 1 give
    /// two different wrong buildings.
    /// </summary>
    private static Building.BuildingType WrongBuilding(Customer customer, int index) =>
        Enum.GetValues<Building.BuildingType>().Where(t => t != Building.BuildingType.Null && t != customer.CustomerDestinationBuildingType).ElementAt(index);

    // Starts a game from the main menu and closes the tutorial, then runs the commands.
    private string Play(params string[] commands) => Run(new[] { "click UIController UIGame", "click UIController UIHide" }.Concat(commands).ToArray());

    // Moves the cab's transform onto a place and runs a frame.
    private string MoveCab(Vector3 position)
    {
        Cab.transform.position = position;
        // This one 0.02 s frame is what lets the trigger at the new spot fire.
        return Run("wait 0.02");
    }

    private string PickUp(Customer customer) => MoveCab(customer.transform.position);

    private string DropOff(Building.BuildingType type) => MoveCab(DropOffZone(type).transform.position);

    // Takes the customer aboard and lets its happiness reach 0 in the cab.
    private string StrikeWith(Customer customer)
    {
        PickUp(customer);
        // Happiness is forced to 0 while the customer is aboard, so on the next frame they leave
        // and a strike is counted.
        GameScene.Set(customer, "_customerHappiness", 0f);
        return Run("wait 0.02");
    }

    [Fact]
    public void PlayShowsTheTutorialOnTheFirstGameAndSpawnsCustomersUpToFive()
    {
        Start();
        string screen = Run("click UIController UIGame");

        Assert.Equal(UIType.Tutorial, ActiveUI);
        Assert.Contains("MissionContentText: Drop off 5 customers", screen);
        Assert.Contains("MissionMaxCounterText: /5", screen);
        Run("click UIController UIHide");
        Assert.Equal(UIType.Game, ActiveUI);
        // Spawn timing: one customer right after the tutorial, still one at 2.8 s and two by 3.1
        // s, so the interval falls between those times. After 15 more seconds the count stands at
        // five.
        Assert.Single(Waiting());
        Run("wait 2.8");
        Assert.Single(Waiting());
        Run("wait 0.3");
        Assert.Equal(2, Waiting().Length);
        Run("wait 15");
        Assert.Equal(5, Waiting().Length);

        // Game over followed by hide returns to the game here, because the game over screen was
        // opened from the game.
        Run("click UIController UIGameOver", "click UIController UIHide");
        Assert.Equal(UIType.Game, ActiveUI);
    }

    [Fact]
    public void HeldTouchTurnsTheCabTowardItAndTheCameraFollows()
    {
        Start();
        Play();

        Run("touch 1000 960 0.5", "wait 0.1");
        // The position is taken 0.1 s after the touch. If it has not changed 0.5 s later, the cab
        // moves only while the touch lasts.
        Vector3 released = Cab.transform.position;
        Run("wait 0.5");

        Assert.True(Cab.transform.up.x > 0.9f && released.x > 1f);
        Assert.True(released == Cab.transform.position);
        // The camera keeps the cab's x and y, and sits at a z offset of -10.
        Assert.True(Camera.main.transform.position == released + new Vector3(0, 0, -10));
    }

    [Fact]
    public void DrivingOntoWaitingCustomersTakesTwoAboardThenTheCabIsFull()
    {
        Start();
        // By 6.1 s at least three customers are waiting, which this test needs for customers[2].
        Play("wait 6.1");
        Customer[] customers = Waiting();

        PickUp(customers[0]);

        Assert.DoesNotContain(customers[0], Waiting());
        // The second Image under CustomerInfoDisplay0 is expected to show the first passenger's
        // destination icon.
        Image destination = GameScene.Named("CustomerInfoDisplay0").GetComponentsInChildren<Image>()[1];
        Assert.Equal(customers[0].DestinationSpriteRenderer.sprite, destination.sprite);
        Assert.True(DropOffZone(customers[0].CustomerDestinationBuildingType).activeSelf);
        PickUp(customers[1]);
        // The cab holds two passengers, so a third pickup only prints Cab Full and the customer
        // keeps waiting.
        Assert.Contains("Cab Full", PickUp(customers[2]));
        Assert.Contains(customers[2], Waiting());
    }

    [Fact]
    public void ACustomerThatAppearsUnderTheParkedCabIsTakenAboard()
    {
        Start();
        Play();
        // Parks on the first of the six spawn points that has no waiting customer, so a later
        // spawn lands under the cab.
        Cab.transform.position = Enumerable.Range(0, 6).Select(i => GameScene.Named("CustomerSpawnPoint" + i).transform.position)
            .First(point => Waiting().All(c => c.transform.position != point));

        Run("wait 15");
        Customer[] aboard = UnityEngine.Object.FindObjectsOfType<Customer>().Where(c => (bool)Get(c, "_isInCab")).ToArray();

        Assert.NotEmpty(aboard);
        // The customers aboard must match the cab's private list, in the same order.
        Assert.Equal(aboard, (List<Customer>)Get(Cab, "_customerList"));
        Assert.All(aboard, c => Assert.True(DropOffZone(c.CustomerDestinationBuildingType).activeSelf));
        Assert.DoesNotContain("Error", Log.ToString());
    }

    [Fact]
    public void DroppingOffAtTheDestinationScoresCountsTheMissionAndSpeedsUp()
    {
        Start();
        // 3.1 s gives exactly the two customers taken aboard next.
        Play("wait 3.1");
        Customer[] customers = Waiting();
        PickUp(customers[0]);
        PickUp(customers[1]);

        Building.BuildingType destination = customers[0].CustomerDestinationBuildingType;
        string screen = DropOff(destination);
        // Both passengers are dropped if they share the destination, so the test collects every
        // deactivated customer.
        Customer[] dropped = customers.Where(c => !c.gameObject.activeSelf).ToArray();

        Assert.Contains("Dropped Off", screen);
        Assert.NotEmpty(dropped);
        // Each dropped customer adds 10 times their happiness, truncated to an int. For example,
        // happiness 95.7 gives 950.
        Assert.Equal(dropped.Sum(c => (int)c.CustomerHappiness * 10), Save.Score);
        // The test expects one coin, whether one customer or two left the cab.
        Assert.Equal(1, Save.Coin);
        Assert.Equal(dropped.Length, MissionController.Instance.CurrentMissionData.CurrentCounter);
        // One drop-off raises the speed multiplier to 1.1, checked to three decimals.
        Assert.Equal(1.1f, Cab.SpeedMultiplier, 3);
        Assert.False(DropOffZone(destination).activeSelf);
    }

    [Fact]
    public void WrongBuildingsAndUnhappyCustomersStrikeAndTheThirdOpensContinue()
    {
        Start();
        Play("wait 6.1");
        Customer[] customers = Waiting();
        PickUp(customers[0]);

        float happiness = customers[0].CustomerHappiness;
        MoveCab(BuildingOf(WrongBuilding(customers[0], 0)).position);
        // A wrong building costs about 10 happiness; the extra 0.1 allows for the decay during the
        // frame.
        Assert.InRange(happiness - customers[0].CustomerHappiness, 10f, 10.1f);
        Assert.Equal(UIType.Game, ActiveUI);

        GameScene.Set(customers[0], "_customerHappiness", 5f);
        Run("wait 2.1");
        // With happiness set to 5, a second wrong building 2.1 s later makes the customer leave,
        // which is the first strike.
        Assert.Contains("Customer left", MoveCab(BuildingOf(WrongBuilding(customers[0], 1)).position));
        Assert.Equal(Color.red, StrikeImages[0].color);
        Assert.NotEqual(Color.red, StrikeImages[1].color);

        Assert.Contains("Customer left", StrikeWith(customers[1]));
        Assert.Equal(Color.red, StrikeImages[1].color);
        StrikeWith(customers[2]);
        Run("wait 1.9");
        // After the third strike the continue screen opens between 1.9 s and 2.1 s later.
        Assert.Equal(UIType.Game, ActiveUI);
        Run("wait 0.2");
        Assert.Equal(UIType.GameContinue, ActiveUI);
    }

    /// <summary>
    /// Rows: in the editor, or on Android with an ad loaded, Yes continues. Hiding or waiting 5 s
    /// ends the game. On Android with no ad the prompt never opens, so answer is null.
    /// </summary>
    [Theory]
    [InlineData(RuntimePlatform.WindowsEditor, false, "click UIGameContinue Yes", UIType.Game)]
    [InlineData(RuntimePlatform.Android, true, "click UIGameContinue Yes", UIType.Game)]
    [InlineData(RuntimePlatform.WindowsEditor, false, "click UIController UIHide", UIType.GameOver)]
    [InlineData(RuntimePlatform.WindowsEditor, false, "wait 5", UIType.GameOver)]
    [InlineData(RuntimePlatform.Android, false, null, UIType.GameOver)]
    public void ContinueAfterTheThirdStrike(RuntimePlatform platform, bool adLoaded, string answer, UIType result)
    {
        AdClient.LoadAdForTest(adLoaded, false);
        Start(platform);
        Play("wait 6.1");
        foreach (Customer customer in Waiting())
        {
            StrikeWith(customer);
        }
        // Waiting() at 6.1 s gives three customers, so the loop above makes three strikes.
        Run("wait 2.1");

        if (answer != null)
        {
            // Escape must not close the continue prompt; it is still open afterwards.
            Run("key Escape");
            Assert.Equal(UIType.GameContinue, ActiveUI);
            Run(answer);
        }
        Assert.Equal(result, ActiveUI);
        // Continuing clears every red strike image, while game over leaves them red.
        Assert.Equal(result == UIType.Game, StrikeImages.All(image => image.color != Color.red));
    }

    [Fact]
    public void GameOverShowsCashKeepsMostCashAndPromptsRatingAtItsCount()
    {
        AdClient.LoadAdForTest(false, true);
        Start();
        // The rating counter is set to 2, so the second game over opens the rating screen.
        GameScene.Set(Find<UIRateGame>(), "_gameOverCounterToDisplay", 2);
        Play();
        Save.Score = 1234;

        string screen = Run("click UIController UIGameOver");

        Assert.Contains("ScoreText: CASH: 1,234", screen);
        Assert.Contains("HighScoreText: MOST CASH: 1,234", screen);
        Assert.Contains("AdNetwork: interstitial shown", Log.ToString());
        Assert.Equal(UIType.GameOver, ActiveUI);
        // A score of 1234 is taken as above the fairness target, so the modifier drops to 0. The
        // second game scores 0 and raises it.
        Assert.Equal(0f, Save.AlphaModifier);

        Run("click UIController UIHide");
        Assert.Equal(UIType.Game, ActiveUI);
        // The trailing newline makes this match a score of exactly 0, not a number that starts
        // with 0.
        Assert.Contains("ScoreText: CASH: 0\n", Run("click UIController UIGameOver"));
        Assert.Equal("MOST CASH: 1,234", ((TMP_Text)Get(Find<UIGameOver>(), "_highScoreText")).text);
        Assert.True(Save.AlphaModifier > 0f);
        Assert.Equal(UIType.RateGame, ActiveUI);
        // Exactly one log line mentions an interstitial, so the second game over made no ad
        // attempt.
        Assert.Single(Log.ToString().Split('\n'), line => line.Contains("AdNetwork: interstitial") || line.Contains("no interstitial"));
    }

    [Fact]
    public void CompletingMissionsDuringPlayMovesToTheNextOffersTheClaimAndEndsWithMissionsComplete()
    {
        Start();
        Play();
        MissionData first = MissionController.Instance.CurrentMissionData;
        // The counter is set one below its maximum, so a single drop-off completes the first
        // mission.
        first.CurrentCounter = first.MaxCounter - 1;
        Customer customer = Waiting()[0];
        PickUp(customer);
        DropOff(customer.CustomerDestinationBuildingType);

        Assert.Equal(MissionController.MissionType.Second, MissionController.Instance.CurrentMissionType);
        Assert.True(((TMP_Text)Get(Find<UIGame>(), "_missionCompleteText")).gameObject.activeSelf);
        Run("click UIController UIGameOver");
        // Game over with a reward waiting to be claimed asks first; Yes opens the mission screen.
        Assert.Equal(UIType.Confirm, ActiveUI);
        Run("click UIConfirm Yes");
        Assert.Equal(UIType.Mission, ActiveUI);

        // Jumps to the fifth mission, whose completion is expected to show Missions Complete!.
        Save.CurrentMissionType = MissionController.MissionType.Fifth;
        MissionData last = MissionController.Instance.CurrentMissionData;
        last.CurrentCounter = last.MaxCounter - 1;
        Run("click UIController UIHide", "click UIController UIGame", "wait 0.1");
        customer = Waiting()[0];
        PickUp(customer);
        DropOff(customer.CustomerDestinationBuildingType);
        string screen = Run("click UIController UIGameOver", "click UIController UIHide", "click UIController UIHide");

        Assert.Equal(UIType.Game, ActiveUI);
        Assert.Contains("MissionContentText: Missions Complete!", screen);
        Assert.DoesNotContain("Error: ", Log.ToString());
    }

    [Fact]
    public void PauseStopsTimeAndResumeCountsDownInRealTime()
    {
        Start();
        Play();

        Run("key Escape", "key Escape");
        Assert.Equal(UIType.Pause, ActiveUI);
        // Pause sets timeScale to 0. Resume runs a countdown in real time, lasting about 3 s,
        // while time stays stopped.
        Assert.Equal(0f, Time.timeScale);
        Run("click UIController UIHide", "wait 2.9");
        Assert.Equal(UIType.Countdown, ActiveUI);
        Assert.Equal(0f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(UIType.Game, ActiveUI);
        Assert.Equal(1f, Time.timeScale);

        Run("key Escape", "click UIController UIMainMenu", "wait 4");
        Assert.Equal(UIType.MainMenu, ActiveUI);
        // Going back to the main menu removes all customers and restores timeScale to 1.
        Assert.Empty(UnityEngine.Object.FindObjectsOfType<Customer>());
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TrafficDrivesToItsEndPointTurnsAndDrivesBack()
    {
        Start();
        EnemyDriver enemy = Find<EnemyDriver>();
        Vector3 entry = (Vector3)Get(enemy, "_entryPoint");
        Vector3 end = (Vector3)Get(enemy, "_endPoint");
        Vector3 heading = enemy.transform.up;
        Assert.True(enemy.transform.position == entry);
        Assert.True(Vector3.Dot(heading, (end - entry).normalized) > 0.99f);

        Play();
        float nearest = float.MaxValue;
        // Steps frames one at a time and records how close the car gets to its end point, because
        // a later check could miss the moment it arrives.
        for (int i = 0; i < 120; i++)
        {
            PlayerLoop.Step();
            nearest = Mathf.Min(nearest, Vector3.Distance(enemy.transform.position, end));
        }
        Assert.True(nearest < 0.01f);
        Assert.True(Vector3.Dot(heading, enemy.transform.up) < -0.99f);
        Run("wait 2");
        // Two seconds later the car is back at its entry point.
        Assert.True(enemy.transform.position == entry);

        // Each route type must point the car from its entry toward its end as soon as the route is
        // set.
        foreach (EnemyDriver.DrivingRouteType route in Enum.GetValues<EnemyDriver.DrivingRouteType>())
        {
            Run("click EnemyDriver SetupDrivingRoute " + route);
            (entry, end) = ((Vector3)Get(enemy, "_entryPoint"), (Vector3)Get(enemy, "_endPoint"));
            Assert.True(Vector3.Dot(enemy.transform.up, (end - entry).normalized) > 0.99f, route.ToString());
        }
    }

    [Fact]
    public void WaitingCustomerSpeaksEveryTenSecondsAndGrowsLessHappyDownToFifty()
    {
        Start();
        Play();
        Customer customer = Waiting()[0];
        TMP_Text dialog = (TMP_Text)Get(customer, "_dialogText");

        Run("wait 9.8");
        Assert.False(dialog.gameObject.activeSelf);
        Run("wait 0.3");
        // The line appears between 9.8 s and 10.1 s of waiting, while happiness is near 90.
        Assert.True(dialog.gameObject.activeSelf && dialog.text != "" && dialog.alpha > 0.9f);
        Assert.InRange(customer.CustomerHappiness, 89.5f, 90.5f);
        Run("wait 5");
        // The line fades out within 5 s and shows again at the next ten-second mark.
        Assert.True(dialog.alpha < 0.05f);
        Run("wait 5");
        Assert.True(dialog.alpha > 0.9f);

        GameScene.Set(customer, "_customerHappiness", 51f);
        Run("wait 2");
        // Starting at 51, two seconds of waiting stop at exactly 50, so waiting alone never takes
        // happiness below 50.
        Assert.Equal(50f, customer.CustomerHappiness);

        HashSet<Building.BuildingType> destinations = new HashSet<Building.BuildingType>();
        for (int i = 0; i < 60; i++)
        {
            customer.SetupCustomer();
            destinations.Add(customer.CustomerDestinationBuildingType);
        }
        // With the fixed seed, 60 set-ups reach every building type except the first, Null.
        Assert.Equal(Enum.GetValues<Building.BuildingType>().Skip(1), destinations.Order());
    }

    [Fact]
    public void FairnessRisesUnderTheTargetFallsOverItAndStaysWithinItsBounds()
    {
        Start();
        FairnessController fairness = FairnessController.Instance;
        int target = (int)Get(fairness, "_targetScore");

        // One point under the target raises the modifier, and reaching the target lowers it.
        Save.Score = target - 1;
        fairness.AdjustFairness();
        float raised = Save.AlphaModifier;
        Save.Score = target;
        fairness.AdjustFairness();

        Assert.True(raised > 0f && Save.AlphaModifier < raised);
        for (int i = 0; i < 20; i++)
        {
            fairness.AdjustFairness();
        }
        // Twenty more calls at the target reach the floor of 0. Twenty calls at score 0 reach the
        // private maximum.
        Assert.Equal(0f, Save.AlphaModifier);
        Save.Score = 0;
        for (int i = 0; i < 20; i++)
        {
            fairness.AdjustFairness();
        }
        Assert.Equal((float)Get(fairness, "_maximumFairnessModifier"), Save.AlphaModifier);
    }
}
