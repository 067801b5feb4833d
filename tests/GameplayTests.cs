/*
 * The gameplay scene: map loading, towing the bus back, the event hub, the police ticket and the
 * ads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using VeltaRo;
using Xunit;

/// <summary>
/// Most tests start the game with Scenes.Start and reach the gameplay scene with Drive; the event
/// test calls GameManager alone and loads no scene.
/// </summary>
public class GameplayTests : GameTest
{
    [Fact]
    public void MapLoaderLoadsEachCityOnce()
    {
        Scenes.Start();
        Drive();
        Assert.True(SceneManager.GetSceneByName("Jakarta").isLoaded);
        // Jakarta, already loaded by Drive, must not be listed or loaded twice; a Host load
        // completes on its fourth frame, as progress rises 0.25 per frame, and Host.Run(1) steps
        // 50 frames of 0.02 s.
        Run("MapManager.AddScene Jakarta");
        Run("MapManager.AddScene Bandung");
        Host.Run(1);
        Assert.Equal(new[] { "Jakarta", "Bandung" }, MapManager.loadedMap);
        Assert.True(SceneManager.GetSceneByName("Bandung").isLoaded);
        Run("MapManager.RemoveScene Bandung");
        Assert.False(SceneManager.GetSceneByName("Bandung").isLoaded);
        Assert.Equal(new[] { "Jakarta" }, MapManager.loadedMap);
    }

    [Fact]
    public void TowBackIsFreeOnceThenShowsAnAd()
    {
        Scenes.Start();
        Drive();
        // Euler(0, 180, 0) is (0, 1, 0, 0) up to rounding; AssertPose compares each component
        // within 0.0001, so the same turn with every sign flipped would fail.
        ES2.Save(new Vector3(5, 0, 7), "lastposition");
        ES2.Save(Quaternion.Euler(0, 180, 0), "lastrotation");
        Run("MapManager.MoveBusPosition");
        AssertPose(new Vector3(5, 0, 7), Quaternion.Euler(0, 180, 0), BusElementAssistant.Vehicle.transform);
        Assert.All(AIManager._Instance.trafficCars, car => Assert.False(car.activeSelf));
        Assert.Equal(0, AdMobController._instance.interstitialsShown);
        Run("MapManager.MoveBusPosition");
        Assert.Equal(1, AdMobController._instance.interstitialsShown);
    }

    [Fact]
    public void EventsAreRaisedWithTransactionsAround()
    {
        var seen = new List<string>();
        GameManager.OnTransactionStart += () => seen.Add("transaction");
        GameManager.OnTransactionEnd += () => seen.Add("/transaction");
        GameManager.OnTripStart += () => seen.Add("trip");
        GameManager.OnTripEnd += () => seen.Add("/trip");
        GameManager.OnEmptyFuelStart += () => seen.Add("fuel");
        GameManager.OnEmptyFuelEnd += () => seen.Add("/fuel");
        GameManager.OnTollPaymentStart += () => seen.Add("toll");
        GameManager.OnTollPaymentEnd += () => seen.Add("/toll");
        GameManager.OnTrafficStuck += text => seen.Add("stuck " + text);
        GameManager.OnTrafficEnd += text => seen.Add("/stuck " + text);
        foreach (string call in new[] { "StartTrip", "EndTrip", "StartEmptyFuel", "EndEmptyFuel", "StartTollPayment", "PaidTollPayment", "StartTrafficStuck jam", "EndTrafficStuck", "StartTransaction", "EndTransaction" })
        {
            Run("GameManager." + call);
        }
        // Fuel and toll events are expected wrapped: each start raises OnTransactionStart before
        // its own event, each end raises OnTransactionEnd before its own, and trips are not
        // wrapped. EndTrafficStuck passes no text, hence the bare trailing space.
        Assert.Equal(new[] { "trip", "/trip", "transaction", "fuel", "/transaction", "/fuel", "transaction", "toll", "/transaction", "/toll", "stuck jam", "/stuck ", "transaction", "/transaction" }, seen);
    }

    [Fact]
    public void TicketSceneStandsBesideTheBus()
    {
        Scenes.Start();
        Drive();
        int started = 0, ended = 0;
        GameManager.OnTilangStart += () => started++;
        GameManager.OnTilangEnd += () => ended++;
        BusElementAssistant bus = BusElementAssistant._Instance;
        bus.transform.position = new Vector3(10, 0, 0);
        bus.transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("GameManager.StartTilang");
        Assert.Equal(3, RCC_Camera.cameraMode);
        Assert.False(bus.supirGO.activeSelf);
        Assert.True(bus.sceneTilangGO.activeSelf);
        Assert.Null(bus.sceneTilangGO.transform.parent);
        // (15.5, 0, 2) is the bus position plus (5.5, 0, 2); in the bus's own axes that shift is
        // (-2, 0, 5.5), which the 90° turn about y carries onto world x and z.
        AssertPose(new Vector3(15.5f, 0, 2), Quaternion.Euler(0, 90, 0), bus.sceneTilangGO.transform);
        // Host.Run(2.5f) steps 125 frames; OnTilangStart is expected more than 2.5 s but no more
        // than 3.5 s after StartTilang.
        Host.Run(2.5f);
        Assert.Equal(0, started);
        Host.Run(1);
        Assert.Equal(1, started);
        Run("GameManager.EndTilang");
        Assert.True(bus.supirGO.activeSelf);
        Assert.False(bus.sceneTilangGO.activeSelf);
        // Ending restores the camera mode kept in the bus's camID, after the fixed mode 3 used
        // during the ticket.
        Assert.Equal(bus.camID, RCC_Camera.cameraMode);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void BannerShowsInLobbyAndHidesInGame()
    {
        Scenes.Start();
        Assert.True(AdMobController.bannerShown);
        Drive();
        Assert.False(AdMobController.bannerShown);
    }
}
