/*
 * Checks the project's components one at a time. Each test builds only the objects it needs with
 * Program's static helpers and SceneTest's methods, then drives frames, RPCs and SendState and
 * asserts on fields. The engine keeps its scene, PlayerPrefs and PhotonNetwork state in statics,
 * so tests that depend on a clan name, a room or the room list set it themselves. A Destroy shows
 * only after a frame, which is why several tests run one before comparing an object with null.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class JobsTest : SceneTest
{
    [Fact]
    public void PanelHidesItselfAfter2Point5SecondsEachTimeItShows()
    {
        var panel = Add<DisablePanel>();
        // Shown twice in a row so the test checks that the hiding repeats on each activation, not
        // only the first.
        for (int shown = 0; shown < 2; shown++)
        {
            panel.gameObject.SetActive(true);
            Run(2, 0.5f);
            Assert.True(panel.gameObject.activeSelf);
            Run(0.5f, 0.5f);
            Assert.False(panel.gameObject.activeSelf);
        }
    }

    [Fact]
    public void PlayerIsKeptAcrossSceneLoads()
    {
        // No frame has run yet, so playerTransform must already be set when the component is
        // added, that is, by Awake or OnEnable.
        var keeper = Add<Dontdestroy>("PlayerGame");
        Assert.Same(keeper.transform, Dontdestroy.playerTransform);
        Engine.LoadScene();
        var again = Add<Dontdestroy>("PlayerGame");
        Run(0.1f);
        // The first keeper survives the load, while the one added after it is gone after a frame.
        Assert.True(keeper != null && again == null);
        // Destroyed and given a frame so the kept player does not stay in the static scene for
        // later tests.
        UnityEngine.Object.Destroy(keeper.gameObject);
        Run(0.1f);
    }

    [Fact]
    public void DoorTakesItsOwnersClanNameAndIsRemovedByRpc()
    {
        var door = Add<Door>();
        door.gameObject.AddComponent<PhotonView>().ownerId = 2;
        // Sent as owner 5 against the view's owner 2, so ClanName must stay null.
        door.photonView.RPC("OnRPCNameClan", PhotonTargets.All, "Wolves", 5);
        Assert.Null(door.ClanName);
        door.photonView.RPC("OnRPCNameClan", PhotonTargets.All, "Wolves", 2);
        door.OnNameClan();
        Assert.Equal("Wolves", door.ClanName);
        door.photonView.RPC("networkDestroy", PhotonTargets.All);
        Run(0.1f);
        Assert.True(door == null);
    }

    [Fact]
    public void HpBarFollowsItsPlayerAndShowsTheSavedClanToAll()
    {
        PlayerPrefs.SetString("MyNameClan", "Wolves");
        var player = Player(1);
        // The second bar is detached, standing for client 2's copy, which only SendState reaches.
        var (bar, copy) = (Bar(player.gameObject, false), Bar(player.gameObject, true));
        player.transform.position = new Vector3(1, 2, 0);
        Run(0.1f);
        // After one frame the bar's y matches the player's y of 2.
        Assert.Equal(2, bar.transform.position.y);
        Assert.Equal("Wolves", bar.TextClan.text);
        PhotonNetwork.SendState(bar.gameObject, copy.gameObject);
        Assert.Equal("Wolves", copy.TextClan.text);
    }

    [Fact]
    public void HpBarRemovesItselfOnceItsPlayerIsGone()
    {
        var player = Player(1);
        var bar = Bar(player.gameObject, false);
        UnityEngine.Object.Destroy(player.gameObject);
        Run(0.2f);
        Assert.True(bar == null);
    }

    [Fact]
    public void HerosPetMovesForwardAndPicksANewTargetEveryFewSeconds()
    {
        Hero(Player(1));
        var ai = Pet(1, null, false).GetComponent<IIPets>();
        // The pet's movement is measured over one 0.25 s step just before the 5 s mark.
        Run(4.5f, 0.25f);
        var (from, forward) = (ai.transform.position, ai.transform.forward);
        Run(0.25f, 0.25f);
        // A 0.25 s step moves it 0.25 along forward, one unit per second.
        Assert.Equal(0, (ai.transform.position - (from + forward * 0.25f)).magnitude, 4);
        // At 4.75 s the target is still unset. One step later it lies in x −67..37 and y −47..13,
        // and tm is back to 0.
        Assert.Equal(default(Vector3), ai.target);
        Run(0.25f, 0.25f);
        Assert.InRange(ai.target.x, -67, 37);
        Assert.InRange(ai.target.y, -47, 13);
        Assert.Equal((0f, 2f), (ai.tm, ai.tmnew));
    }

    [Fact]
    public void OthersPetLosesItsAiAndACollisionPicksANewTarget()
    {
        Hero(Player(1));
        var others = Pet(2, null, false).GetComponent<IIPets>();
        var ai = Pet(1, null, false).GetComponent<IIPets>();
        Run(1);
        // A frame is enough for the pet of owner 2 to lose its AI on this client, whose ID is 1.
        Assert.True(others == null);
        // Set far outside the range, so the range checks below show that the collision picked a
        // new target.
        ai.target = new Vector3(100, 100, 0);
        ai.gameObject.SendMessage("OnCollisionEnter2D");
        Assert.InRange(ai.target.x, -67, 37);
        Assert.InRange(ai.target.y, -47, 13);
        Assert.Equal(0, ai.tm);
    }

    [Fact]
    public void LabelsFollowTheSystemLanguage()
    {
        // "de" counts neither as Russian nor as English, yet the labels expect ENG, so any
        // language other than Russian falls back to English. LC_ALL is read before LANG.
        foreach (var (locale, expected) in new[] { ("ru_RU.UTF-8", "RUS"), ("de_DE.UTF-8", "ENG") })
        {
            Environment.SetEnvironmentVariable("LC_ALL", locale);
            var (text, image) = (Add<Text>(), Add<Image>());
            var language = text.gameObject.AddComponent<LanguageText>();
            var sprite = image.gameObject.AddComponent<LanguageSprite>();
            (language.TextENG, language.TextRUS, sprite.SprireENG, sprite.SpriteRUS) = ("ENG", "RUS", new Sprite { name = "ENG" }, new Sprite { name = "RUS" });
            Run(0.1f);
            Assert.Equal((expected, expected), (text.text, image.sprite.name));
        }
    }

    [Fact]
    public void PetShowsOneModelBringsFoodEveryTenSecondsAndSyncsTheModel()
    {
        var resources = Add<ControllerResourse>("NewCam");
        var pets = Pet(0, resources, false).GetComponent<PETS>();
        // Thirty extra pets make it all but certain that some pet picks each of the three models,
        // which the Distinct count of 3 checks.
        var all = Enumerable.Range(0, 30).Select(i => Pet(0, null, false).GetComponent<PETS>()).Append(pets).ToArray();
        Run(9.5f, 0.5f);
        var models = all.Select(p => new[] { p.Pet1, p.Pet2, p.Pet3 }).ToArray();
        Assert.All(models, m => Assert.Single(m, g => g.activeSelf));
        Assert.Equal(3, models.Select(m => Array.FindIndex(m, g => g.activeSelf)).Distinct().Count());
        // Food is 0 up to 9.5 s and 2 once 10 s have run. Only the first pet holds the resources.
        Assert.Equal(0, resources.food);
        Run(0.5f, 0.5f);
        Assert.Equal(2, resources.food);
        var copy = Pet(0, null, true).GetComponent<PETS>();
        var pairs = new[] { (pets.Pet1, copy.Pet1), (pets.Pet2, copy.Pet2), (pets.Pet3, copy.Pet3) };
        // The copy starts with every model the opposite of the owner's, so each match after
        // SendState comes from the stream.
        foreach (var (own, other) in pairs) other.SetActive(!own.activeSelf);
        PhotonNetwork.SendState(pets.gameObject, copy.gameObject);
        Assert.All(pairs, m => Assert.Equal(m.Item1.activeSelf, m.Item2.activeSelf));
    }

    [Fact]
    public void PlayerEntryShowsNameAndNumber()
    {
        var entry = Add<PanelInfoPlayer>();
        (entry.TextName, entry.Number) = (Label(""), Label(""));
        entry.OnTextName("Ivan", 7);
        Assert.Equal(("Ivan", "7"), (entry.TextName.text, entry.Number.text));
    }

    [Fact]
    public void PetOwnerIsSyncedFromTheOwner()
    {
        var (pet, copy) = (Add<PetsSinhoFasa>(), Copy<PetsSinhoFasa>());
        pet.OwnerID = 4;
        PhotonNetwork.SendState(pet.gameObject, copy.gameObject);
        Assert.Equal(4, copy.OwnerID);
    }

    [Theory]
    [InlineData("Forest", "Forest")]
    [InlineData("Desert", null)]
    public void RoomButtonJoinsTheRoomItNames(string label, string joined)
    {
        // Added in each run, so the list may hold Forest more than once, which Contains does not
        // mind. Room is reset so a join from an earlier case does not carry over.
        PhotonNetwork.rooms.Add("Forest");
        PhotonNetwork.room = null;
        var button = Add<RoomInfoButton>();
        button.TextName = Label(label);
        button.OnConnect();
        Assert.Equal(joined, PhotonNetwork.room);
    }

    [Fact]
    public void StaysUpright()
    {
        var tag = Add<RotateWorldZero>();
        tag.transform.rotation = Quaternion.Euler(0, 0, 45);
        Run(0.1f);
        Assert.Equal(0, tag.transform.eulerAngles.z);
    }

    [Fact]
    public void FirstPlayerHandsItselfToTheCameraAndKeepsIt()
    {
        var hero = Add<ControllerHero>("NewCam");
        var players = new[] { Player(1), Player(2) }.Select(p =>
        {
            var save = p.gameObject.AddComponent<SaveVariables>();
            (save.Head, save._Animator) = (new GameObject("head").transform, p.gameObject.AddComponent<Animator>());
            return save;
        }).ToArray();
        Run(0.1f);
        // The first player's head, animator and object end up on the camera, and the second player
        // does not replace them.
        Assert.Equal((players[0].Head, players[0]._Animator, players[0].gameObject), (hero.Head, hero._Animator, hero.Player));
    }

    [Fact]
    public void SpotIsNotFreeWhileABlockerOverlaps()
    {
        var spot = Add<StayNoneTrigger>();
        Send(spot, "OnTriggerStay2D", Body("Wood"));
        Assert.False(spot.GoStay);
    }

    [Fact]
    public void SpotIsFreeAgainOnExitAndEnableAndOtherTagsDoNotBlock()
    {
        var spot = Add<StayNoneTrigger>();
        // Another player does not block the spot.
        Send(spot, "OnTriggerStay2D", Body("PlayerGame"));
        Assert.True(spot.GoStay);
        var tower = Body("Tower");
        Send(spot, "OnTriggerStay2D", tower);
        Send(spot, "OnTriggerExit2D", tower);
        Assert.True(spot.GoStay);
        // The tower blocks again, and only the OnEnable from toggling enabled frees the spot.
        Send(spot, "OnTriggerStay2D", tower);
        spot.enabled = false;
        spot.enabled = true;
        Assert.True(spot.GoStay);
    }

    [Fact]
    public void HealthIsSyncedInOrderWithTheDeviceId()
    {
        var hp = Player(1, 80, 4);
        hp.ClanName = "Wolves";
        hp.gameObject.AddComponent<SyncHP>()._HP = hp;
        Run(0.1f);
        // DeviceId is filled in after the first frame and is then carried with the other values.
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, hp.DeviceId);
        var copy = Copy<HP>();
        copy.gameObject.AddComponent<SyncHP>()._HP = copy;
        PhotonNetwork.SendState(hp.gameObject, copy.gameObject);
        Assert.Equal((80f, 4, "Wolves", hp.DeviceId), (copy._HP, copy.Armor, copy.ClanName, copy.DeviceId));
    }

    SyncPlayerRestart Restart(GameObject g, GameObject bar)
    {
        var restart = g.AddComponent<SyncPlayerRestart>();
        // The collider gives the restart sync a flag to write and read.
        g.AddComponent<CircleCollider2D>();
        (restart.Player, restart.HpBar) = (g, bar);
        return restart;
    }

    [Fact]
    public void RestartFlagsAreSynced()
    {
        // The copy starts against the owner's flags: player inactive, collider on, bar shown. Each
        // asserted value can therefore only have come through SendState.
        var (owner, copy) = (Restart(Obj("PlayerGame"), Hidden()), Restart(Engine.Detached("copy"), new GameObject("bar")));
        owner.GetComponent<CircleCollider2D>().enabled = false;
        copy.Player.SetActive(false);
        PhotonNetwork.SendState(owner.gameObject, copy.gameObject);
        Assert.Equal((true, false, false), (copy.Player.activeSelf, copy.GetComponent<CircleCollider2D>().enabled, copy.HpBar.activeSelf));
    }

    [Fact]
    public void ReaderWithNoHpBarStillTakesTheFirstTwoFlags()
    {
        // With no bar on the reader, the collider flag must still arrive.
        var (owner, copy) = (Restart(Obj("PlayerGame"), Hidden()), Restart(Engine.Detached("copy"), null));
        owner.GetComponent<CircleCollider2D>().enabled = false;
        PhotonNetwork.SendState(owner.gameObject, copy.gameObject);
        Assert.False(copy.GetComponent<CircleCollider2D>().enabled);
    }

    TextKills Feed(params string[] texts)
    {
        // A frame runs so TextKills can start before any RPC reaches it.
        Add<ControllerResourse>("NewCam")._TextsKill = texts.Select(Label).ToArray();
        var feed = Add<TextKills>();
        feed.gameObject.AddComponent<PhotonView>();
        Run(0.1f);
        return feed;
    }

    [Fact]
    public void KillFeedMovesTextsUpAndPutsTheNewOneLast()
    {
        var feed = Feed("a", "b", "c");
        feed.photonView.RPC("OnKill", PhotonTargets.All, "d");
        Assert.Equal(new[] { "b", "c", "d" }, feed._ControllerResourse._TextsKill.Select(t => t.text));
    }

    [Fact]
    public void KillWithinFiveSecondsOfTheLastIsDropped()
    {
        // Two labels, so after "a" and "b" the feed shows just these two, in order.
        var feed = Feed("", "");
        feed.photonView.RPC("OnKill", PhotonTargets.All, "a");
        Run(4.5f, 0.5f);
        // Arrives at 4.5 s, within five seconds of "a", so it is dropped.
        feed.photonView.RPC("OnKill", PhotonTargets.All, "dropped");
        Run(0.5f, 0.5f);
        // Five seconds after "a"; "b" is kept, so the dropped kill did not restart the wait.
        feed.photonView.RPC("OnKill", PhotonTargets.All, "b");
        Assert.Equal(new[] { "a", "b" }, feed._ControllerResourse._TextsKill.Select(t => t.text));
    }

    [Fact]
    public void FenceJoinsABlockThatIsNotItsParent()
    {
        var fence = Body("Fence").AddComponent<Zabor>();
        (fence.MyParentBlock, fence.EnableBlock) = (Body("BlockItems"), Hidden());
        // The fence's own parent block must not switch the piece on.
        Send(fence, "OnTriggerStay2D", fence.MyParentBlock);
        Assert.False(fence.EnableBlock.activeSelf);
        var block = Body("BlockItems");
        block.transform.position = new Vector3(3, 0, 0);
        Send(fence, "OnTriggerStay2D", block);
        Run(0.1f);
        Assert.True(fence.EnableBlock.activeSelf);
        // The block at x 3 leaves the fence facing +x: up.x is 1 after a frame, and the fence and
        // its collider are gone.
        Assert.Equal(1, fence.transform.up.x, 3);
        Assert.True(fence == null && fence.gameObject.GetComponent<Collider2D>() == null);
    }
}
