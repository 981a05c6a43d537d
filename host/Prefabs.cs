// The host's prefabs: the hero, the pooled things, effects, list items and the levels.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Holoville.HOTween.Path;
using PathologicalGames;
using Rooster;
using TMPro;
using UnityEngine;

public static partial class Game
{
    /// <summary>
    /// Layer masks: Ground is layer 8, where solid ground and blocks are placed. OneWay is layer 9,
    /// used by one-way ground. Player is layer 12, the hero's layer.
    /// </summary>
    const int Ground = 1 << 8, OneWay = 1 << 9, Player = 1 << 12;
    /// <summary>
    /// The order is fixed: Fx(i) picks an effect by index, and MainGameScene hands Fx(0) to Fx(6)
    /// to the effect manager in this same order.
    /// </summary>
    static readonly string[] Effects = { "FxEnemyDeath", "FxEatStar", "FxEatMushRoom", "FxPlayerDeath", "FxExplosion", "FxLostMushRoom", "FxDownPipe" };

    static Transform Fx(int i) { return Prefabs.Get(Effects[i]).transform; }

    static BoxCollider2D Box(GameObject go, float w, float h, bool trigger, float oy = 0)
    {
        var b = Add<BoxCollider2D>(go);
        b.size = new Vector2(w, h);
        // Only a vertical offset is used. With oy = h / 2, a box of height h rises from the pivot
        // instead of being centred on it.
        b.offset = new Vector2(0, oy);
        b.isTrigger = trigger;
        return b;
    }

    static Rigidbody2D Body(GameObject go, bool kinematic)
    {
        var rb = Add<Rigidbody2D>(go);
        rb.isKinematic = kinematic;
        // Rotation is frozen on every body made here; BrickDrop turns it back on.
        rb.freezeRotation = true;
        return rb;
    }

    static tk2dSprite Sprite(GameObject go, string name = null)
    {
        // The renderer is added before the sprite. A null name leaves the sprite unset.
        Add<MeshRenderer>(go);
        var s = Add<tk2dSprite>(go);
        s.spriteName = name;
        return s;
    }

    static GameObject Thing(GameObject go, string tag, float size, bool trigger, bool kinematic)
    {
        go.tag = tag;
        // Pickups and bullets share layer 11 and a square box of the given size.
        go.layer = 11;
        Sprite(go);
        Box(go, size, size, trigger);
        Body(go, kinematic);
        return go;
    }

    // Enemies stand on their pivot; the head sits a little above the body.
    static T Enemy<T>(GameObject go, string prefix, float w, float h, bool head, int body = 1) where T : EnemyController
    {
        go.tag = "Enemy";
        go.layer = 10;
        Sprite(go);
        Add<tk2dSpriteAnimator>(go);
        // Offset h / 2 puts the collider's bottom on the pivot.
        Box(go, w, h, false, h / 2);
        // body picks the rigidbody: 0 for none, 1 for dynamic, 2 for kinematic.
        if (body > 0) Body(go, body == 2);
        // These defaults apply to every enemy built here; callers override HP, score or speed
        // afterwards.
        var e = Add<T>(go);
        e.prefixAnimation = prefix;
        e.speed = 1;
        e.HP = 1;
        e.damage = 1;
        e.score = 100;
        e.LayerMaskMove = Ground;
        if (head)
        {
            // The head is a child trigger 0.1 above the body top and 90% as wide. It reaches the
            // component only if that type has a public head field.
            var hd = Obj("head", 0, h + 0.1f, go.transform, "EnemyHead", 10);
            Box(hd, w * 0.9f, 0.25f, true);
            Set(e, "head", hd);
        }
        return e;
    }

    static void Set(object o, string field, object value)
    {
        // GetField with no flags finds only public fields. A missing field is skipped without
        // error.
        var f = o.GetType().GetField(field);
        if (f != null) f.SetValue(o, value);
    }

    static void RegisterPrefabs()
    {
        // Each name maps to a builder. Prefabs.Get in the scenes and Fx must use exactly these
        // names.
        Prefabs.Register("Player", Hero);
        Prefabs.Register("Coin", go => Sprite(go, "coin"));
        // This is the only prefab here whose body may rotate.
        Prefabs.Register("BrickDrop", go => { Sprite(go, "brick_drop"); Body(go, false).freezeRotation = false; });
        Prefabs.Register("[MushRoom]Body", go => Mush(go, "MushRoomBody"));
        Prefabs.Register("[MushRoom]Life", go => Mush(go, "MushRoomLife"));
        // The fire mushroom carries the same tag as the body mushroom, but has its own component
        // and score 1000.
        Prefabs.Register("[MushRoom]Fire", go => Add<MushRoomFire>(Thing(go, "MushRoomBody", 0.7f, false, true)).score = 1000);
        Prefabs.Register("Star", go => Add<Star>(Thing(go, "Star", 0.7f, false, true)).LayerMask = Ground);
        Prefabs.Register("BulletPlayer1", go =>
        {
            var b = Add<BulletPlayer>(Thing(go, "BulletPlayer", 0.3f, true, false));
            b.speed = 6;
            b.LayerMask = Ground;
        });
        Prefabs.Register("BulletBoss", go => Add<BulletBoss>(Thing(go, "BulletEnemy", 0.4f, true, true)).speed = 3);
        // The gun's bullet is built as an enemy: a kinematic body, a head and speed 2.
        Prefabs.Register("BulletGun", go => Enemy<EnemyGunBullet>(go, "Bullet", 0.6f, 0.4f, true, 2).speed = 2);
        Prefabs.Register("[Enemy]Hedgehog", go => Enemy<EnemyHedgehog>(go, "Hedgehog", 0.9f, 0.9f, false).rewalk = true);
        Prefabs.Register("HudText", go => Add<TextMeshPro>(go));
        // All seven effects get the same build: a sprite, an animator, and an Explosion with
        // timeDestroy 0.5.
        foreach (string fx in Effects)
            Prefabs.Register(fx, go =>
            {
                Sprite(go);
                Add<tk2dSpriteAnimator>(go);
                Add<Explosion>(go).timeDestroy = 0.5f;
            });
        Prefabs.Register("MapItem", go =>
        {
            Add<UISprite>(go);
            var mi = Add<MapItem>(go);
            mi.txtLevel = Label("txtLevel", "", go.transform);
            mi.lockSprite = Obj("lock", 0, 0, go.transform);
            Add<UISprite>(mi.lockSprite).spriteName = "lock";
        });
        Prefabs.Register("MoreGameItem", go =>
        {
            var it = Add<MoreGameItem>(go);
            it.txtName = Label("txtName", "", go.transform);
            it.txtDownload = Label("txtDownload", "Install", go.transform);
            it.image = Add<UITexture>(Obj("image", 0, 0, go.transform));
            it.loading = Obj("loading", 0, 0, go.transform);
            // Only the game icon starts inactive.
            it.gameIcon = Off(Obj("gameIcon", 0, 0, go.transform));
        });
        for (int n = 1; n <= MapManager.MAX_LEVEL; n++)
        {
            // Copying n matters. The lambdas would otherwise share the single loop variable and
            // all see MAX_LEVEL + 1; with k, Level3 builds level 3.
            int k = n;
            Prefabs.Register("Level" + k, go => Level(go, k));
        }
    }

    static void Mush(GameObject go, string tag)
    {
        var m = Add<MushRoom>(Thing(go, tag, 0.7f, false, true));
        m.LayerMask = Ground;
        m.score = 1000;
    }

    // The hero stands on his pivot: a trigger box, a kinematic body, and the motor for walls and floors.
    static void Hero(GameObject go)
    {
        go.tag = "Player";
        go.layer = 12;
        Sprite(go);
        Add<tk2dSpriteAnimator>(go);
        // A 0.8 by 1 trigger raised 0.5 spans from the feet at the pivot to 1 above.
        Box(go, 0.8f, 1, true, 0.5f);
        Body(go, true);
        var target = Add<Targetable>(go);
        var motor = Add<PlatformerMotor2D>(go);
        motor.jumpHeight = 1.5f;
        motor.groundSpeed = 4;
        // The motor collides with both solid and one-way ground, and one-way pieces are not
        // treated as walls.
        motor.staticEnvLayerMask = Ground | OneWay;
        motor.enableOneWayPlatforms = true;
        motor.oneWayPlatformsAreWalls = false;
        var c2 = Add<PlayerController2D>(go);
        c2.playerAnimation = new PlayerAnimation { Idle = "Idle", Jump = "Jump", Walk = "Walk", JumpFall = "JumpFall", JumpUp = "JumpUp", Fire = "Fire", Death = "Death" };
        var pc = Add<PlayerController>(go);
        pc.HP = 1;
        pc.damage = 1;
        pc.fireRate = 0.5f;
        pc.target = target;
        pc.layerMask = Ground;
        pc.layerOneWay = OneWay;
        pc.colorCurrent = Color.white;
        pc.colorStar = Color.yellow;
        // Head and leg are thin child triggers just past the body's top at 1 and its bottom at 0.
        // The head starts inactive.
        pc.head = Off(Obj("head", 0, 1.05f, go.transform, "PlayerHead", 12));
        Box(pc.head, 0.5f, 0.1f, true);
        Add<PlayerHead>(pc.head);
        pc.leg = Obj("leg", 0, -0.05f, go.transform, "PlayerLeg", 12);
        Box(pc.leg, 0.6f, 0.1f, true);
        // The leg gets the same PlayerController2D as the hero.
        Add<PlayerLeg>(pc.leg).playerController2D = c2;
        // gunTip, bigFireIcon and starProtected are bare positions or markers; the two icons start
        // inactive.
        pc.gunTip = Obj("gunTip", 0.5f, 0.6f, go.transform).transform;
        pc.bigFireIcon = Off(Obj("bigFireIcon", 0, 1.3f, go.transform));
        pc.starProtected = Off(Obj("starProtected", 0, 0.5f, go.transform));
    }

    /// <summary>
    /// Block characters: digits and symbols sort below 'a', so only the letters 'a' to 'f' take the
    /// hidden-block branch in Level.
    /// </summary>
    static readonly Dictionary<char, Type> Blocks = new Dictionary<char, Type>
    {
        { '?', typeof(BlockCoin) }, { '$', typeof(BrickCoin) }, { '%', typeof(BrickBreak) }, { '1', typeof(BlockMBody) },
        { '2', typeof(BrickMBody) }, { '3', typeof(BlockMLife) }, { '4', typeof(BrickMLife) }, { '5', typeof(BlockStar) },
        { '6', typeof(BrickStar) }, { '7', typeof(BlockVines) }, { '8', typeof(BrickVines) }, { 'a', typeof(HiddenCoin) },
        { 'b', typeof(HiddenMBody) }, { 'c', typeof(HiddenMLife) }, { 'd', typeof(HiddenStar) }, { 'e', typeof(HiddenVines) },
        { 'f', typeof(HiddenBrickDeath) }
    };

    // A level file: the time limit, then one character a cell, the bottom row at y = 0.
    static void Level(GameObject root, int n)
    {
        // LEVELS_DIR overrides the levels folder. A missing LevelN.txt falls back to Level1.txt.
        string dir = Environment.GetEnvironmentVariable("LEVELS_DIR") ?? Path.Combine(AppContext.BaseDirectory, "levels");
        string file = Path.Combine(dir, "Level" + n + ".txt");
        var lines = File.ReadAllLines(File.Exists(file) ? file : Path.Combine(dir, "Level1.txt")).ToList();
        while (lines.Count > 1 && lines[lines.Count - 1].Trim() == "") lines.RemoveAt(lines.Count - 1);
        var lm = Add<LevelManager>(root);
        // The first line must be a whole number of seconds, or int.Parse throws. Trailing blank
        // lines were already dropped, so they add no empty rows.
        lm.time = int.Parse(lines[0].Trim());
        lm.level = "Level" + n;
        var ui = UnityEngine.Object.FindObjectOfType<GameUIManager>();
        if (ui != null) ui.txtTimer.text = StringUtils.ConvertSecondToTimer(lm.time);
        var t = root.transform;
        // h counts the map rows, and the first row is the top: with 3 rows, row 0 gets y = 2 and
        // the last row gets y = 0.
        int h = lines.Count - 1;
        var pipes = new List<Piper>();
        var doors = new List<Door>();
        var outs = new Dictionary<char, List<Transform>> { { 'Q', new List<Transform>() }, { 'E', new List<Transform>() } };
        for (int r = 0; r < h; r++)
        {
            string row = lines[r + 1];
            float y = h - 1 - r;
            for (int i = 0; i < row.Length; i++)
            {
                char ch = row[i];
                // Cells are 1 wide, and objects sit at the cell centre.
                float x = i + 0.5f;
                GameObject go;
                Type type;
                if ("#-^_=".IndexOf(ch) >= 0)
                {
                    // A run of the same ground character becomes one box. "###" starting at i = 2
                    // gives w = 3 and centre x = 3.5, and i then jumps to the run's end.
                    int j = i;
                    while (j + 1 < row.Length && row[j + 1] == ch) j++;
                    int w = j - i + 1;
                    // '#' is untagged on layer 8; '-', '^', '_' and '=' are tagged OneWayGround on
                    // layer 9.
                    go = Obj("Ground", i + w / 2f, y + 0.5f, t, ch == '#' ? null : "OneWayGround", ch == '#' ? 8 : 9);
                    // Only '^' is a trigger, and it carries AreaDeath.
                    Box(go, w, 1, ch == '^');
                    i = j;
                    if (ch == '^') Add<AreaDeath>(go).name = "AreaDeath";
                    // '_' adds a kinematic body and OneWayDrop; '=' adds a one-point HOPath and a
                    // OneWayGround at speed 2.
                    if (ch == '_') { Body(go, true); Add<OneWayDrop>(go); }
                    if (ch == '=')
                    {
                        Add<HOPath>(go).Points = new[] { new Vector3(3, 0) };
                        Add<OneWayGround>(go).speed = 2;
                    }
                }
                else if (Blocks.TryGetValue(ch, out type))
                {
                    // A block's pivot is its top: what pops out of it rises from there.
                    go = Obj(type.Name, x, y + 1, t, ch == '%' ? "BrickBreak" : null, 8);
                    // With the pivot at the top, offset -0.5 makes the 1 by 1 box fill the cell.
                    Box(go, 1, 1, false, -0.5f);
                    Sprite(go);
                    if (ch >= 'a')
                    {
                        // Hidden blocks put their component on a thin trigger child at the cell's
                        // bottom edge, offset -0.9 from the top, so go now refers to that child.
                        go = Obj("Trigger", 0, 0, go.transform);
                        Box(go, 0.9f, 0.2f, true, -0.9f);
                    }
                    var item = go.AddComponent(type);
                    // Every block type gets score 200 wherever it declares such a field.
                    Set(item, "score", 200);
                    if (ch == '7' || ch == '8' || ch == 'e')
                    {
                        // Vines start inactive at the block top, on the level root. The 3 by 2.5
                        // box is raised 1.25 so it begins at that top.
                        var v = Off(Obj("Vines", x, y + 1, t, "Gate"));
                        Box(v, 3, 2.5f, true, 1.25f);
                        Sprite(v, "vines");
                        Set(item, "vines", v);
                    }
                }
                else if (ch == 'P')
                {
                    go = Obj("Pipe", x, y + 0.5f, t, null, 8);
                    Box(go, 1, 1, false);
                    // The Piper trigger sits 0.6 above the pipe centre, just over the pipe's top
                    // face.
                    go = Obj("Piper", 0, 0.6f, go.transform);
                    Box(go, 0.8f, 0.25f, true);
                    pipes.Add(Add<Piper>(go));
                }
                else if (ch == 'Q' || ch == 'E') outs[ch].Add(Obj(ch == 'Q' ? "PipeExit" : "DoorExit", x, y, t).transform);
                else if (ch == 'D')
                {
                    go = Obj("Door", x, y + 0.5f, t);
                    Box(go, 0.8f, 1, true);
                    doors.Add(Add<Door>(go));
                }
                else if (ch == 'o')
                {
                    go = Obj("Coin", x, y + 0.5f, t, "Coin", 11);
                    Box(go, 0.6f, 0.6f, true);
                    Add<Coin>(go).score = 200;
                }
                else if (ch == 'L' || ch == 'J')
                {
                    // Lever is untagged, on layer 0, and a trigger. Spring is on layer 8, solid,
                    // with jumpHeight 4.5.
                    go = Obj(ch == 'L' ? "Lever" : "Spring", x, y + 0.5f, t, null, ch == 'J' ? 8 : 0);
                    Box(go, 1, 1, ch == 'L');
                    Sprite(go);
                    Add<tk2dSpriteAnimator>(go);
                    if (ch == 'L') Add<Lever>(go);
                    else Add<JumpPop>(go).jumpHeight = 4.5f;
                }
                else if (ch == 'B') Box(Obj("Bridge", x, y + 0.5f, t, "Bridge", 8), 1, 1, false);
                else if (ch == 'W') Box(Obj("DownVines", x, y + 0.5f, t, "DownVines"), 1, 1, true);
                else if (ch == 'C') { go = Obj("CheckPoint", x, y + 1, t); Box(go, 1, 2, true); Add<CheckPoint>(go); }
                else if (ch == 'K') { go = Obj("Key", x, y + 0.5f, t); Box(go, 0.6f, 0.6f, true); Add<Key>(go); }
                else if (ch == 'S' || ch == 'V') Obj(ch == 'S' ? "BeginPoint" : "VinesPoint", x, y, t, ch == 'S' ? "BeginPoint" : "VinesPoint");
                else if (ch == '[' || ch == ']') Obj(ch == '[' ? "Clamp1" : "Clamp2", x, y, t, "CameraClamp");
                else if (ch == 'F')
                {
                    // The pole is a 7-tall trigger centred 3.5 up, spanning the cell's y to y + 7.
                    // The flag starts near its top, and finishPoint sits at its foot.
                    go = Obj("Finish", x, y + 3.5f, t);
                    Box(go, 0.24f, 7, true);
                    var fin = Add<Finish>(go);
                    var flag = Obj("Flag", -0.3f, 3, go.transform);
                    Sprite(flag, "flag");
                    fin.flag = flag.transform;
                    fin.path = Add<HOPath>(flag);
                    fin.path.Points = new[] { new Vector3(0, -6) };
                    fin.finishPoint = Obj("FinishPoint", 0, -3.5f, go.transform).transform;
                }
                else if (ch > ' ') EnemyAt(ch, Obj("Enemy", x, y, t));
            }
        }
        // Pipes and doors pair with exits in reading order, top row first and then left to right:
        // the second 'P' gets the second 'Q'. Extras of either kind stay unpaired.
        for (int i = 0; i < pipes.Count && i < outs['Q'].Count; i++) pipes[i].pipePoint = pipes[i].cameraPoint = outs['Q'][i];
        for (int i = 0; i < doors.Count && i < outs['E'].Count; i++) doors[i].doorOut = outs['E'][i];
        // The top and below camera points are one object at y 5.
        lm.pointTopCamera = lm.pointBelowCamera = Obj("TopCamera", 0, 5, t).transform;
        var vp = t.Find("VinesPoint");
        // The vines camera sits 3 above a VinesPoint child, or at 5 if the level has none.
        lm.pointVinesCamera = Obj("VinesCamera", 0, vp != null ? vp.position.y + 3 : 5, t).transform;
    }

    static void EnemyAt(char ch, GameObject go)
    {
        switch (ch)
        {
            // Walkers get rewalk; all enemies keep the Enemy defaults unless changed here.
            case 'm': Enemy<EnemyMushRoom>(go, "Mushroom", 0.9f, 0.9f, true).rewalk = true; break;
            case 't': Enemy<EnemyTurtle>(go, "Turtle", 0.9f, 1, true).rewalk = true; break;
            case 'j':
                var tj = Enemy<EnemyTurtleJump>(go, "TurtleJump", 0.9f, 1, true);
                tj.layerMaskJump = Ground;
                tj.HP = 2;
                break;
            case 'h': Enemy<EnemyHedgehog>(go, "Hedgehog", 0.9f, 0.9f, false).rewalk = true; break;
            // The bat's body is kinematic, and its own box is a trigger.
            case 'y': Enemy<EnemyBat>(go, "Bat", 0.9f, 0.7f, true, 2).GetComponent<BoxCollider2D>().isTrigger = true; break;
            case 'w':
                // The bird is lifted 0.3 above its cell floor.
                go.transform.localPosition += new Vector3(0, 0.3f);
                Enemy<EnemyBird>(go, "Bird", 0.9f, 0.7f, true, 2);
                break;
            case 'k':
                // The boss is a 1.8 square with no head, 3 HP and score 1000. It fires from a tip
                // left of its body.
                var boss = Enemy<EnemyBoss>(go, "Boss", 1.8f, 1.8f, false);
                boss.HP = 3;
                boss.score = 1000;
                boss.timeMin = 2;
                boss.timeMax = 4;
                boss.gunTip = Obj("gunTip", -1.1f, 0.35f, go.transform).transform;
                break;
            case 'g':
                // body 0 means the gun has no rigidbody. It is moved to layer 8 and tagged
                // EnemyGun, and it has tips on both sides while firing left.
                var gun = Enemy<EnemyGun>(go, "Gun", 1, 1, false, 0);
                gun.tag = "EnemyGun";
                gun.gameObject.layer = 8;
                gun.directionBullet = DirectionEnum.Left;
                gun.fireRate = 2;
                gun.gunTipLeft = Obj("gunTipLeft", -0.8f, 0.5f, go.transform).transform;
                gun.gunTipRight = Obj("gunTipRight", 0.8f, 0.5f, go.transform).transform;
                break;
            case 'p':
                // A plant in the pipe below: its body rises 1 out of it and sinks back.
                go.transform.localPosition += new Vector3(0, -0.6f);
                // The plant skips the Enemy helper: its root has no collider or body, only
                // EnemyTree, aimed at the Player layer.
                var tree = Add<EnemyTree>(go);
                tree.prefixAnimation = "Tree";
                tree.HP = 1;
                tree.damage = 1;
                tree.score = 100;
                tree.speed = 2;
                tree.layerMask = Player;
                var body = Obj("body", 0, -0.5f, go.transform, "EnemyTree", 10);
                // The box spans from the body pivot to 1 above it. With the root's -0.6 included,
                // that is from 1.1 to 0.1 below the cell floor.
                Box(body, 0.6f, 1, true, 0.5f);
                Sprite(body);
                Add<HOPath>(body).Points = new[] { new Vector3(0, 1) };
                tree.body = body.transform;
                break;
            // Spaces and control characters never reach this switch. An unknown visible character
            // is reported here and leaves an empty Enemy object in the level.
            default: Console.WriteLine("? unknown level character " + ch); break;
        }
    }
}
