// The host's part, as Unity would play it: builds one scene from the project's components on the stand-ins in
// stubs/, runs its frames, hands over the physics messages and the network's calls, and prints a line per job.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static System.Console;

public static class Program
{
    /// <summary>
    /// Seconds of game time run so far. Run adds 0.1 for each frame, so every time printed is the
    /// frame count divided by ten.
    /// </summary>
    static float clock;

    /// <summary>
    /// Every object is built before the first Run, so all the Start calls happen in that one frame.
    /// The printed times and states depend on how many frames earlier steps ran, so moving a Run
    /// call shifts the later lines.
    /// </summary>
    static void Main()
    {
        PlayerPrefs.SetString("MyNameClan", "Wolves"); // as the clan menu saves it
        // PhotonNetwork.JoinRoom succeeds only for names in this list. The room buttons near the
        // end try Desert, which is missing, and Forest, which is here.
        PhotonNetwork.rooms.Add("Forest");
        var cam = Obj("NewCam", "NewCam");
        var hero = cam.AddComponent<ControllerHero>();
        var res = cam.AddComponent<ControllerResourse>();
        // Three labels whose texts, in order, make up the kill feed printed after the OnKill RPCs.
        res._TextsKill = new[] { Add<Text>("Kill"), Add<Text>("Kill"), Add<Text>("Kill") };
        // Owner 1 matches the local PhotonPlayer's ID of 1, so isMine is true for this view.
        // Objects given owner 2 or 3 count as another client's.
        cam.AddComponent<PhotonView>().ownerId = 1;
        cam.AddComponent<TextKills>();

        var p1 = Player("Player 1", 1, 5, false); // the local hero
        p1.AddComponent<Dontdestroy>();
        var p2 = Player("Player 2", 2, 0, false);
        // Detached objects stand for client 2's copies. They are outside the scene, so RunFrame
        // never calls them and only SendState reaches them.
        var p1Copy = Player("Player 1 on client 2", 1, 0, true);
        var (bar1, bar2, bar1Copy) = (Bar(p1, false), Bar(p2, false), Bar(p1, true));
        // Only the scene player gets its bar here. Its copy on client 2 has none, which is why the
        // line near the end notes "no bar".
        p1.GetComponent<SyncPlayerRestart>().HpBar = bar1.gameObject;
        // Only Pet 1 is given the camera's ControllerResourse, so the food value printed later can
        // only come through it. The copy is detached, so Pet builds it without IIPets.
        var (pet1, pet2, pet1Copy) = (Pet(1, res, false), Pet(2, null, false), Pet(1, null, true));

        // Owner 3 belongs to neither player, so both players count as someone else's to the tower.
        var tower = Tower(3);
        // The copy has only a Tower component, with no PhotonView or arrow prefab. SendState later
        // fills it from the scene tower.
        var towerCopy = Engine.Detached("Tower").AddComponent<Tower>();
        // A detached prefab, so it is never found by tag. The bullets made from it by Instantiate
        // join the scene, because the GameObject constructor adds every new object.
        var gun = Prefab("bullet1", 1);

        var zombie = Body("Zombie").AddComponent<HPAndDamageZOMBIE>();
        zombie.Hp = 10;
        // Placed before the first frame because BackPosition's Start stores the position the block
        // holds then as the spot it returns to.
        var block1 = Body("BlockItems").AddComponent<BackPosition>();
        block1.transform.position = new Vector3(4, 0, 0);
        // A second BlockItems body with no BackPosition. The fence below sees it as a block that
        // is not its own.
        var block2 = Body("BlockItems");
        block2.transform.position = new Vector3(4, 3, 0);
        var wood = Body("Wood");

        var panel = Add<DisablePanel>("Panel");
        var title = Add<Text>("Title");
        var language = title.gameObject.AddComponent<LanguageText>();
        (language.TextENG, language.TextRUS) = ("Play", "Играть");
        var flag = Add<Image>("Flag");
        var languageSprite = flag.gameObject.AddComponent<LanguageSprite>();
        (languageSprite.SprireENG, languageSprite.SpriteRUS) = (new Sprite { name = "flag ENG" }, new Sprite { name = "flag RUS" });
        var upright = Add<RotateWorldZero>("Name tag");
        upright.transform.rotation = Quaternion.Euler(0, 0, 45);
        var spot = Add<StayNoneTrigger>("Spot");
        var fence = Body("Fence").AddComponent<Zabor>();
        // Set on block1, its own parent block, so the first fence trigger is with its own block
        // and the second is with block2.
        fence.transform.position = block1.transform.position;
        (fence.MyParentBlock, fence.EnableBlock) = (block1.gameObject, Obj("Fence piece"));
        // Hidden at the start, so the printed state shows only what the triggers turned on.
        fence.EnableBlock.SetActive(false);
        var door = Add<Door>("Door");
        // Owned by client 2, so this client, with ID 1, is not the door's owner.
        door.gameObject.AddComponent<PhotonView>().ownerId = 2;
        door.ClanName = "Bears";

        Run(1);
        WriteLine($"playerTransform: {Dontdestroy.playerTransform.gameObject.name}");
        WriteLine($"hero: {hero.Player.name}, {hero.Head.gameObject.name}, animator of {hero._Animator.gameObject.name}");
        WriteLine($"{Application.systemLanguage}: {title.text}, {flag.sprite.name}");
        WriteLine($"name tag at z 45, a frame later z {upright.transform.eulerAngles.z}");
        // Four overlaps run in turn. Index 1 sends OnTriggerExit2D for Player 2 and is labelled
        // "exit". The others send OnTriggerStay2D and are labelled with the other object's tag.
        // GoStay is read after each one.
        var free = new[] { block1.gameObject, p2, p2, wood }.Select((g, i) =>
        {
            Hit(spot.gameObject, i == 1 ? "OnTriggerExit2D" : "OnTriggerStay2D", g);
            return $"{(i == 1 ? "exit" : g.tag)} {spot.GoStay}";
        }).ToList();
        spot.enabled = false;
        // Turning it on again calls OnEnable through Behaviour.enabled, because the object is
        // active. The value read after that is printed as "enabled".
        spot.enabled = true;
        WriteLine($"spot free: {string.Join(", ", free)}, enabled {spot.GoStay}");

        Hit(fence.gameObject, "OnTriggerStay2D", block1.gameObject);
        var onParent = fence.EnableBlock.activeSelf;
        Hit(fence.gameObject, "OnTriggerStay2D", block2);
        // A frame must pass before any Destroy called during the triggers takes effect, because
        // objects leave only at the end of RunFrame.
        Run(1);
        WriteLine($"fence piece on: own block {onParent}, other {fence.EnableBlock.activeSelf}; faces {fence.transform.up}; fence, collider gone {fence == null}, {fence.GetComponent<Collider2D>() == null}");

        // Time before the volley, so the printed delay counts only the frames Volley ran.
        var inRange = clock;
        var arrows = Volley(tower, p1);
        WriteLine($"tower head at z {tower.Bshna.transform.eulerAngles.z}; {arrows.Length} arrows after {clock - inRange:0.0} s");
        WriteLine($"panel at {clock:0.0} s: active {panel.gameObject.activeSelf}, timer {panel.tm}");
        panel.gameObject.SetActive(true);
        Run(2);
        WriteLine($"arrows at {string.Join(" ", arrows.Select(a => a.transform.position))}");
        // The volley must yield at least four arrows: indexes 0 to 2 are used here, and index 3 is
        // checked later.
        var hp1 = p1.GetComponent<HP>();
        var bullet = Object.Instantiate(gun, default, Quaternion.identity);
        // Two arrows on Player 1, one on the zombie, then the bullet on Player 1 (i = 3). hits[2]
        // is not printed; the zombie's Hp shows that hit instead.
        var hits = new[] { p1, p1, zombie.gameObject, p1 }.Select((g, i) =>
        {
            Hit(i < 3 ? arrows[i] : bullet, "OnTriggerEnter2D", g);
            return $"{hp1.Armor}/{hp1._HP}";
        }).ToList();
        Hit(bullet, "OnTriggerEnter2D", wood);
        Hit(Object.Instantiate(gun, default, Quaternion.identity), "OnTriggerEnter2D", block1.gameObject);
        // Read straight after the hit, before any frame lets BackPosition pull the block back.
        var struck = block1.transform.position;
        // BackPosition moves 2 × 0.1 = 0.2 units per frame, so an offset of Otstup 0.2 along up is
        // undone within the first of these two frames.
        Run(2);
        WriteLine($"Player 1 armour/HP 5/100, after two arrows {hits[0]}, {hits[1]}, its own bullet {hits[3]}; zombie Hp 10 -> {zombie.Hp}; wood stops a bullet {bullet == null}; block struck to {struck}, back {block1.transform.position}");
        // Together with the 2 + 2 frames above, 22 frames or 2.2 s have passed since the volley,
        // past the 2 s the line below checks.
        Run(18);
        WriteLine($"arrow that hit nothing gone by 2 s: {arrows[3] == null}");

        var feed = cam.GetComponent<PhotonView>();
        // The second kill follows at once and the third 5.5 s (55 frames) later. JobsTest expects
        // a kill within five seconds of the last one to be dropped.
        feed.RPC("OnKill", PhotonTargets.All, "Player 1 killed Player 2");
        feed.RPC("OnKill", PhotonTargets.All, "Player 2 killed Player 1");
        Run(55);
        feed.RPC("OnKill", PhotonTargets.All, "Tower killed Player 2");
        WriteLine($"kill feed: {string.Join(" | ", res._TextsKill.Select(t => t.text))}");
        WriteLine($"pet shows {Shown(pet1)}; food at {clock:0.0} s: {res.food}");
        WriteLine($"panel shown again at 2.8 s; at {clock:0.0} s active {panel.gameObject.activeSelf}");

        var ai = pet1.GetComponent<IIPets>();
        var wandered = $"at {pet1.transform.position}, target {ai.target}";
        // SendMessage passes null, so the collision handler gets no collider, only the call.
        pet1.SendMessage("OnCollisionEnter2D");
        WriteLine($"Pet 1 {wandered}; bumped: target {ai.target}, timer {ai.tm}; Pet 2's AI gone {pet2.GetComponent<IIPets>() == null}");

        // Turned off before the state is sent, so the copy's collider flag printed below can only
        // have come through SendState.
        p1.GetComponent<CircleCollider2D>().enabled = false;
        // Each owner writes its state into one stream, and that same stream is then read back into
        // its copy.
        foreach (var (owner, copy) in new[] { (bar1.gameObject, bar1Copy.gameObject), (pet1, pet1Copy), (p1, p1Copy), (tower.gameObject, towerCopy.gameObject) })
            PhotonNetwork.SendState(owner, copy);
        WriteLine($"clan on bars: Player 1 \"{bar1.TextClan.text}\", Player 2 \"{bar2.TextClan.text}\", Player 1's on client 2 \"{bar1Copy.TextClan.text}\"");
        WriteLine($"Pet 1 on client 2 shows {Shown(pet1Copy)}");
        WriteLine($"Pet 1 owner on client 2: {pet1Copy.GetComponent<PetsSinhoFasa>().OwnerID}");
        var hpCopy = p1Copy.GetComponent<HP>();
        WriteLine($"Player 1 on client 2: {hpCopy._HP}, {hpCopy.Armor}, {hpCopy.ClanName}, {hpCopy.DeviceId}");
        WriteLine($"Player 1 on client 2 (no bar): active {p1Copy.activeSelf}, collider {p1Copy.GetComponent<Collider2D>().enabled}");
        WriteLine($"tower owner on client 2: {towerCopy.IDowner}");

        var info = Add<PanelInfoPlayer>("Entry");
        (info.TextName, info.Number) = (Add<Text>("Name"), Add<Text>("Number"));
        info.OnTextName("Player 2", 2);
        WriteLine($"player entry: {info.TextName.text} #{info.Number.text}");
        // The Select is lazy. The buttons are made and pressed only when string.Join walks it,
        // Desert first, and PhotonNetwork.room is read right after each press.
        var rooms = new[] { "Desert", "Forest" }.Select(name =>
        {
            var button = Add<RoomInfoButton>("Button");
            button.TextName = Add<Text>("Label");
            button.TextName.text = name;
            button.OnConnect();
            return $"{name} -> {PhotonNetwork.room ?? "none"}";
        });
        WriteLine($"room buttons: {string.Join(", ", rooms)}");

        door.OnNameClan();
        // Sent as owner 5, which is not the door view's owner 2; the test for Door expects
        // ClanName to stay unchanged then.
        door.photonView.RPC("OnRPCNameClan", PhotonTargets.All, "Wolves", 5);
        var fromOther = door.ClanName;
        door.photonView.RPC("OnRPCNameClan", PhotonTargets.All, "Wolves", 2);
        WriteLine($"door clan sent by owner 5: {fromOther}, by owner 2: {door.ClanName}");
        door.photonView.RPC("networkDestroy", PhotonTargets.All);
        p1.transform.position = new Vector3(2, 1, 0);
        // Player 2's bar is checked after the same two frames the HP-bar test runs before
        // asserting the bar has gone.
        Object.Destroy(p2);
        Run(2);
        WriteLine($"door gone {door == null}");
        WriteLine($"Player 1's bar at {bar1.transform.position}; Player 2's gone with it {bar2 == null}");
        // Every scene object not marked kept leaves at once, with no frame needed. The line below
        // shows which of Player 1 and the camera stayed.
        Engine.LoadScene();
        WriteLine($"after a scene load: Player 1 there {p1 != null}, camera there {cam != null}");
    }

    public static GameObject Obj(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    /// <summary>
    /// The new object takes the tag as both its name and its tag.
    /// </summary>
    public static T Add<T>(string tag = "Untagged") where T : Component, new() => Obj(tag, tag).AddComponent<T>();

    /// <summary>
    /// The CircleCollider2D lets Hit find a Collider2D on the object.
    /// </summary>
    public static GameObject Body(string tag) => Add<CircleCollider2D>(tag).gameObject;

    static GameObject Make(string name, bool detached) => detached ? Engine.Detached(name) : Obj(name);

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++, clock += 0.1f) Engine.RunFrame(0.1f);
    }

    /// <summary>
    /// Passes the other object's first Collider2D component. If it has none, the handler gets null.
    /// </summary>
    public static void Hit(GameObject who, string message, GameObject other) => who.SendMessage(message, other.GetComponent<Collider2D>());

    /// <summary>
    /// Every player, detached or not, is tagged PlayerGame with 100 HP and the clan Wolves; only
    /// the owner and armour differ.
    /// </summary>
    static GameObject Player(string name, int ownerId, int armor, bool detached)
    {
        var g = Make(name, detached);
        g.tag = "PlayerGame";
        g.AddComponent<PhotonView>().ownerId = ownerId;
        var hp = g.AddComponent<HP>();
        (hp._HP, hp.Armor, hp.ClanName) = (100, armor, "Wolves");
        g.AddComponent<SyncHP>()._HP = hp;
        g.AddComponent<SyncPlayerRestart>().Player = g;
        var save = g.AddComponent<SaveVariables>();
        (save.Head, save._Animator) = (Make(name + " head", detached).transform, g.AddComponent<Animator>());
        g.AddComponent<CircleCollider2D>();
        return g;
    }

    public static HPBarPosition Bar(GameObject player, bool detached)
    {
        var g = Make("HP bar", detached);
        g.AddComponent<PhotonView>().ownerId = player.GetComponent<PhotonView>().ownerId;
        var bar = g.AddComponent<HPBarPosition>();
        (bar.ObjectPositions, bar.TextClan) = (player.transform, g.AddComponent<Text>());
        return bar;
    }

    public static GameObject Pet(int ownerId, ControllerResourse res, bool detached)
    {
        var g = Make("Pet " + ownerId, detached);
        g.AddComponent<PetsSinhoFasa>().OwnerID = ownerId;
        // Only scene pets get IIPets; copies stay without it, like the copies of every other part.
        if (!detached) g.AddComponent<IIPets>();
        var pets = g.AddComponent<PETS>();
        // Models are detached along with a detached pet and start hidden, so Shown lists only what
        // the pet itself switched on.
        var models = new[] { "cat", "dog", "fox" }.Select(m => Make(m, detached)).ToArray();
        foreach (var m in models) m.SetActive(false);
        (pets._ControllerResourse, pets.Pet1, pets.Pet2, pets.Pet3) = (res, models[0], models[1], models[2]);
        return g;
    }

    static string Shown(GameObject pet)
    {
        var pets = pet.GetComponent<PETS>();
        return string.Join(" ", new[] { pets.Pet1, pets.Pet2, pets.Pet3 }.Where(m => m.activeSelf).Select(m => m.name));
    }

    /// <summary>
    /// Detached, so tag searches never count the prefab itself, only the copies made from it.
    /// </summary>
    static GameObject Prefab(string tag, int ownerId)
    {
        var g = Engine.Detached(tag);
        g.tag = tag;
        var arrow = g.AddComponent<Strela>();
        (arrow.Speed, arrow.IDowner) = (0.5f, ownerId);
        return g;
    }

    public static Tower Tower(int ownerId)
    {
        var tower = Add<Tower>("Tower");
        // The view owner and IDowner are both set, so the tower and its view agree.
        tower.gameObject.AddComponent<PhotonView>().ownerId = tower.IDowner = ownerId;
        tower.StrelaPrefab = Prefab("Strela1", ownerId);
        (tower.spawnstrel1, tower.spawnstrel2, tower.spawnstrel3, tower.spawnstrel4) = (Spawn(0), Spawn(90), Spawn(180), Spawn(270));
        tower.Bshna = Obj("Tower head");
        return tower;
    }

    /// <summary>
    /// Rotated about z only, giving the four spawn points facing 0, 90, 180 and 270 degrees.
    /// </summary>
    static GameObject Spawn(float angle)
    {
        var g = Obj("Spawn point");
        g.transform.rotation = Quaternion.Euler(0, 0, angle);
        return g;
    }

    /// <summary>The player stays in the tower's range, a frame at a time, until the tower fires.</summary>
    static GameObject[] Volley(Tower tower, GameObject player)
    {
        // There is no frame limit. The loop ends only once an active Strela1-tagged object exists
        // in the scene. The stay message is sent after each frame.
        while (GameObject.FindGameObjectsWithTag("Strela1").Length == 0)
        {
            Run(1);
            Hit(tower.gameObject, "OnTriggerStay2D", player);
        }
        return GameObject.FindGameObjectsWithTag("Strela1");
    }
}
