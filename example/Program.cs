// The host's part, as Unity would play it: builds one scene from the project's components on the stand-ins in
// stubs/, runs its frames, hands over the physics messages and the network's calls, and prints a line per job.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static System.Console;

static class Program
{
    static float clock;

    static void Main()
    {
        PlayerPrefs.SetString("MyNameClan", "Wolves"); // as the clan menu saves it
        PhotonNetwork.rooms.Add("Forest");

        var cam = Obj("NewCam", "NewCam");
        var hero = cam.AddComponent<ControllerHero>();
        var res = cam.AddComponent<ControllerResourse>();
        res._TextsKill = new[] { Add<Text>("Kill 1"), Add<Text>("Kill 2"), Add<Text>("Kill 3") };
        cam.AddComponent<PhotonView>().ownerId = 1;
        cam.AddComponent<TextKills>();

        var p1 = Player("Player 1", 1, 5, false); // the local hero
        p1.AddComponent<Dontdestroy>();
        var p2 = Player("Player 2", 2, 0, false);
        var p1Copy = Player("Player 1 on client 2", 1, 0, true);
        var bar1 = Bar(p1, false);
        var bar2 = Bar(p2, false);
        var bar1Copy = Bar(p1, true);
        p1.GetComponent<SyncPlayerRestart>().HpBar = bar1.gameObject;
        var pet1 = Pet("Pet 1", 1, res, false);
        var pet2 = Pet("Pet 2", 2, null, false);
        var pet1Copy = Pet("Pet 1 on client 2", 1, null, true);

        var tower = Add<Tower>("Tower", "Tower");
        tower.gameObject.AddComponent<PhotonView>().ownerId = tower.IDowner = 3;
        tower.StrelaPrefab = Prefab("Strela1", 3);
        (tower.spawnstrel1, tower.spawnstrel2, tower.spawnstrel3, tower.spawnstrel4) = (Spawn(0), Spawn(90), Spawn(180), Spawn(270));
        tower.Bshna = Obj("Tower head");
        var towerCopy = Engine.Detached("Tower on client 2").AddComponent<Tower>();
        var gun = Prefab("bullet1", 1);

        var zombie = Body("Zombie", "Zombie").AddComponent<HPAndDamageZOMBIE>();
        zombie.Hp = 10;
        var block1 = Body("Block 1", "BlockItems").AddComponent<BackPosition>();
        block1.transform.position = new Vector3(4, 0, 0);
        var block2 = Body("Block 2", "BlockItems");
        block2.transform.position = new Vector3(4, 3, 0);
        var wood = Body("Wood", "Wood");

        var panel = Add<DisablePanel>("Panel");
        var title = Add<Text>("Title");
        var language = title.gameObject.AddComponent<LanguageText>();
        (language.TextENG, language.TextRUS) = ("Play", "Играть");
        var flag = Add<Image>("Flag");
        var languageSprite = flag.gameObject.AddComponent<LanguageSprite>();
        (languageSprite.SprireENG, languageSprite.SpriteRUS) = (new Sprite { name = "flag ENG" }, new Sprite { name = "flag RUS" });
        var upright = Add<RotateWorldZero>("Name tag");
        upright.transform.rotation = Quaternion.Euler(0, 0, 45);
        var spot = Add<StayNoneTrigger>("Placement spot");
        var fence = Body("Fence", "Untagged").AddComponent<Zabor>();
        fence.transform.position = block1.transform.position;
        fence.MyParentBlock = block1.gameObject;
        fence.EnableBlock = Obj("Fence piece");
        fence.EnableBlock.SetActive(false);
        var door = Add<Door>("Door");
        door.gameObject.AddComponent<PhotonView>().ownerId = 2;
        door.ClanName = "Bears";

        Run(1);
        WriteLine($"J2  playerTransform: {Dontdestroy.playerTransform.gameObject.name}");
        WriteLine($"J12 hero after both players: {hero.Player.name}, {hero.Head.gameObject.name}, animator of {hero._Animator.gameObject.name}");
        WriteLine($"J6  {Application.systemLanguage}: \"{title.text}\", {flag.sprite.name}");
        WriteLine($"J11 name tag at z 45, a frame later z {upright.transform.eulerAngles.z}");

        var free = new[] { block1.gameObject, p2, p2, wood }.Select((g, i) =>
        {
            Hit(spot, i == 1 ? "OnTriggerExit2D" : "OnTriggerStay2D", g);
            return spot.GoStay;
        }).ToList();
        spot.enabled = false;
        spot.enabled = true;
        WriteLine($"J13 spot free: block {free[0]}, exit {free[1]}, player {free[2]}, wood {free[3]}, enabled {spot.GoStay}");

        Hit(fence, "OnTriggerStay2D", block1.gameObject);
        var onParent = fence.EnableBlock.activeSelf;
        Hit(fence, "OnTriggerStay2D", block2);
        Run(1);
        WriteLine($"J19 fence piece: own block {onParent}, Block 2 {fence.EnableBlock.activeSelf}; faces {fence.transform.forward}; script gone {fence == null}, collider gone {fence.GetComponent<CircleCollider2D>() == null}");

        var inRange = clock;
        var arrows = Volley(tower, p1);
        WriteLine($"J18 tower head at z {tower.Bshna.transform.eulerAngles.z}; {arrows.Length} arrows after {clock - inRange:0.0} s in range");
        WriteLine($"J1  panel at {clock:0.0} s: active {panel.gameObject.activeSelf}, timer {panel.tm}");
        panel.gameObject.SetActive(true);
        Run(2);
        WriteLine($"J14 arrows at {string.Join(" ", arrows.Select(a => a.transform.position))}");
        var hp1 = p1.GetComponent<HP>();
        Hit(arrows[0], "OnTriggerEnter2D", p1);
        var first = $"armour {hp1.Armor} HP {hp1._HP}";
        Hit(arrows[1], "OnTriggerEnter2D", p1);
        Hit(arrows[2], "OnTriggerEnter2D", zombie.gameObject);
        var bullet = Object.Instantiate(gun, p1.transform.position, Quaternion.identity);
        Hit(bullet, "OnTriggerEnter2D", p1);
        var own = $"armour {hp1.Armor} HP {hp1._HP}";
        Hit(bullet, "OnTriggerEnter2D", wood);
        Hit(Object.Instantiate(gun, p1.transform.position, Quaternion.identity), "OnTriggerEnter2D", block1.gameObject);
        var struck = block1.transform.position;
        Run(2);
        WriteLine($"J14 Player 1 (armour 5, HP 100): {first}, then {own}, unhurt by its own bullet; zombie Hp 10 -> {zombie.Hp}; wood stops a bullet {bullet == null}; block struck to {struck}, back to {block1.transform.position}");
        Run(18);
        WriteLine($"J14 the fourth arrow, that hit nothing, gone by 2 s: {arrows[3] == null}");

        var feed = cam.GetComponent<PhotonView>();
        feed.RPC("OnKill", PhotonTargets.All, "Player 1 killed Player 2");
        feed.RPC("OnKill", PhotonTargets.All, "Player 2 killed Player 1");
        Run(55);
        feed.RPC("OnKill", PhotonTargets.All, "Tower killed Player 2");
        WriteLine($"J17 kill feed: {string.Join(" | ", res._TextsKill.Select(t => t.text))}");
        WriteLine($"J7  pet shows {Shown(pet1)}; food at {clock:0.0} s: {res.food}");
        WriteLine($"J1  panel shown again at 2.8 s, at {clock:0.0} s active {panel.gameObject.activeSelf}");

        var ai = pet1.GetComponent<IIPets>();
        var wandered = $"at {pet1.transform.position}, target {ai.target}";
        pet1.SendMessage("OnCollisionEnter2D");
        WriteLine($"J5  Pet 1 {wandered}; bumped: target {ai.target}, timer {ai.tm}; Pet 2's AI gone {pet2.GetComponent<IIPets>() == null}");

        p1.GetComponent<CircleCollider2D>().enabled = false;
        foreach (var (owner, copy) in new[] { (bar1.gameObject, bar1Copy.gameObject), (pet1, pet1Copy), (p1, p1Copy), (tower.gameObject, towerCopy.gameObject) })
            PhotonNetwork.SendState(owner, copy);
        WriteLine($"J4  clan on HP bars: Player 1 \"{bar1.TextClan.text}\", Player 2 \"{bar2.TextClan.text}\", Player 1 on client 2 \"{bar1Copy.TextClan.text}\"");
        WriteLine($"J7  Pet 1 on client 2 shows {Shown(pet1Copy)}");
        WriteLine($"J9  Pet 1 owner on client 2: {pet1Copy.GetComponent<PetsSinhoFasa>().OwnerID}");
        var hpCopy = p1Copy.GetComponent<HP>();
        WriteLine($"J15 Player 1 on client 2: HP {hpCopy._HP}, armour {hpCopy.Armor}, clan {hpCopy.ClanName}, device {hpCopy.DeviceId}");
        WriteLine($"J16 Player 1 on client 2 (no HP bar): active {p1Copy.activeSelf}, collider {p1Copy.GetComponent<CircleCollider2D>().enabled}");
        WriteLine($"J18 tower owner on client 2: {towerCopy.IDowner}");

        var info = Add<PanelInfoPlayer>("Player entry");
        (info.TextName, info.Number) = (Add<Text>("Name"), Add<Text>("Number"));
        info.OnTextName("Player 2", 2);
        WriteLine($"J8  player entry: {info.TextName.text} #{info.Number.text}");

        var rooms = new[] { "Desert", "Forest" }.Select(name =>
        {
            var button = Add<RoomInfoButton>("Room button");
            button.TextName = Add<Text>("Room name");
            button.TextName.text = name;
            button.OnConnect();
            return $"{name} -> {PhotonNetwork.room ?? "none"}";
        });
        WriteLine($"J10 room buttons: {string.Join(", ", rooms)}");

        door.OnNameClan();
        door.photonView.RPC("OnRPCNameClan", PhotonTargets.All, "Wolves", 5);
        var fromOther = door.ClanName;
        door.photonView.RPC("OnRPCNameClan", PhotonTargets.All, "Wolves", 2);
        WriteLine($"J3  door clan: from owner 5 \"{fromOther}\", from owner 2 \"{door.ClanName}\"");
        door.photonView.RPC("networkDestroy", PhotonTargets.All);

        p1.transform.position = new Vector3(2, 1, 0);
        Object.Destroy(p2);
        Run(2);
        WriteLine($"J3  door gone {door == null}");
        WriteLine($"J4  Player 1's bar at {bar1.transform.position}; Player 2's gone with it {bar2 == null}");
        Engine.LoadScene();
        WriteLine($"J2  after a scene load: Player 1 there {p1 != null}, camera there {cam != null}");
    }

    static GameObject Obj(string name, string tag = "Untagged") => new GameObject(name) { tag = tag };

    static T Add<T>(string name, string tag = "Untagged") where T : Component, new() => Obj(name, tag).AddComponent<T>();

    static GameObject Body(string name, string tag) => Add<CircleCollider2D>(name, tag).gameObject;

    static GameObject Make(string name, bool detached) => detached ? Engine.Detached(name) : Obj(name);

    static void Run(int frames)
    {
        for (int i = 0; i < frames; i++, clock += 0.1f) Engine.RunFrame(0.1f);
    }

    static void Hit(Component who, string message, GameObject other) => Hit(who.gameObject, message, other);

    static void Hit(GameObject who, string message, GameObject other) => who.SendMessage(message, other.GetComponent<Collider2D>());

    static GameObject Player(string name, int ownerId, int armor, bool detached)
    {
        var g = Make(name, detached);
        g.tag = "PlayerGame";
        g.AddComponent<PhotonView>().ownerId = ownerId;
        var hp = g.AddComponent<HP>();
        (hp._HP, hp.Armor, hp.ClanName) = (100, armor, "Wolves");
        g.AddComponent<SyncHP>()._HP = hp;
        g.AddComponent<SyncPlayerRestart>().Player = g;
        g.AddComponent<CircleCollider2D>();
        var save = g.AddComponent<SaveVariables>();
        save.Head = Make(name + " head", detached).transform;
        save._Animator = g.AddComponent<Animator>();
        return g;
    }

    static HPBarPosition Bar(GameObject player, bool detached)
    {
        var g = Make("HP bar", detached);
        g.AddComponent<PhotonView>().ownerId = player.GetComponent<PhotonView>().ownerId;
        var bar = g.AddComponent<HPBarPosition>();
        bar.ObjectPositions = player.transform;
        bar.TextClan = g.AddComponent<Text>();
        return bar;
    }

    static GameObject Pet(string name, int ownerId, ControllerResourse res, bool detached)
    {
        var g = Make(name, detached);
        g.AddComponent<PetsSinhoFasa>().OwnerID = ownerId;
        if (!detached) g.AddComponent<IIPets>();
        var pets = g.AddComponent<PETS>();
        pets._ControllerResourse = res;
        var models = new[] { "cat", "dog", "fox" }.Select(m => Make(m, detached)).ToArray();
        foreach (var m in models) m.SetActive(false);
        (pets.Pet1, pets.Pet2, pets.Pet3) = (models[0], models[1], models[2]);
        return g;
    }

    static string Shown(GameObject pet)
    {
        var pets = pet.GetComponent<PETS>();
        return string.Join(" ", new[] { pets.Pet1, pets.Pet2, pets.Pet3 }.Where(m => m.activeSelf).Select(m => m.name));
    }

    static GameObject Prefab(string tag, int ownerId)
    {
        var g = Engine.Detached(tag);
        g.tag = tag;
        var arrow = g.AddComponent<Strela>();
        (arrow.Speed, arrow.IDowner) = (0.5f, ownerId);
        g.AddComponent<CircleCollider2D>();
        return g;
    }

    static GameObject Spawn(float angle)
    {
        var g = Obj("Spawn point");
        g.transform.rotation = Quaternion.Euler(0, 0, angle);
        return g;
    }

    /// <summary>The player stays in the tower's range, a frame at a time, until the tower fires.</summary>
    static GameObject[] Volley(Tower tower, GameObject player)
    {
        while (GameObject.FindGameObjectsWithTag("Strela1").Length == 0)
        {
            Run(1);
            Hit(tower, "OnTriggerStay2D", player);
        }
        return GameObject.FindGameObjectsWithTag("Strela1");
    }
}
