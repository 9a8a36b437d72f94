using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Unity's part: builds each scene's objects from the scripts of src/ when the game loads it. Art is
/// left out (named objects only), sounds are silent clips; every field is set before the scene's
/// objects are activated.
/// </summary>
public static class SceneBuilder
{
    static List<GameObject> _roots = new List<GameObject>();
    static GameObject _prefabs;

    /// <summary>Registers the talk window prefab and loads the first scene, title.</summary>
    public static void StartGame()
    {
        var window = new GameObject("TalkWindow", typeof(RectTransform));
        window.SetActive(false);
        var talk = window.AddComponent<TalkWindow>();
        talk.talkText = Child(window, "TalkText", typeof(Text)).GetComponent<Text>();
        talk.talkerImage = Child(window, "TalkerImage", typeof(Image)).GetComponent<Image>();
        UnityEngine.Object.DontDestroyOnLoad(window);
        Host.Register("TalkWindow/TalkWindow", window);
        SceneManager.sceneLoaded += Build;
        SceneManager.LoadScene("title");
        Host.Frame();
    }

    static void Build(Scene scene, LoadSceneMode mode)
    {
        _roots.Clear();
        bool ura = scene.name.EndsWith("_ura");
        if (scene.name.StartsWith("title")) BuildTitle(ura);
        else if (scene.name.StartsWith("tutorial")) Root("TalkWindowTest", typeof(TalkWindowTest));
        else if (scene.name.StartsWith("main")) BuildMain(ura);
        foreach (var root in _roots) root.SetActive(true);
    }

    static void BuildTitle(bool ura)
    {
        var title = Root("TitleController");
        Sound(title, "click", 0.5f, false);
        title.AddComponent<TitleController>().uraFlag = ura;
        Root("HighScore", typeof(RectTransform), typeof(Text)).AddComponent<HighScoreShower>().uraFlag = ura;
        Root("OmoteUraMove").AddComponent<OmoteUraMove>().OmoteToUra = !ura;
        Root("Logo", typeof(XRotater));
    }

    static void BuildMain(bool ura)
    {
        _prefabs = new GameObject("Prefabs");
        _prefabs.SetActive(false);
        var gameController = Root("GameController").AddComponent<GameController>();
        gameController.uraFlag = ura;
        Root("SoundManager").AddComponent<SoundManager>().sounds.Add(Clip("decide", 0.5f));
        var bgm = Root("BGMManager").AddComponent<BGMManager>();
        bgm.bgmObjects = new List<AudioSource> { Sound(Prefab("BGM"), "bgm", 60, true) };
        bgm.bgmObjects[0].loop = true;
        var backGround = Root("BackGround").AddComponent<BackGround>();
        backGround.BackGroundColorPanel = Child(backGround.gameObject, "BackGroundColorPanel");
        backGround.cityBackGround = Child(backGround.gameObject, "CityBackGround");

        var shuchusen = Root("Shuchusen", typeof(RectTransform), typeof(SHuchusen), typeof(UIRotater)).GetComponent<SHuchusen>();
        var itemEffect = Root("ItemEffect", typeof(RectTransform), typeof(Text)).AddComponent<ItemEffect>();
        itemEffect.shuchusen = shuchusen;
        Sound(itemEffect.gameObject, "get", 0.5f, false);
        var panel = Root("GameOverPanel", typeof(RectTransform)).AddComponent<GameOverPanel>();
        panel.siinString = Child(panel.gameObject, "Siin", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        panel.scoreString = Child(panel.gameObject, "Score", typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        panel.shuchusen = shuchusen;
        Root("Score", typeof(RectTransform), typeof(Text), typeof(ScoreString));
        Root("HighScore", typeof(RectTransform), typeof(Text), typeof(HighScoreString));

        var generator = Root("StoneGenerator").AddComponent<StoneGenerator>();
        generator.minInitialSpeed = 60;
        generator.maxInitialSpeed = 120;
        generator.stone = ura ? IsiatamaStone() : Stone("Stone");
        foreach (var name in new[] { "ItemA", "ItemABa", "ItemAfro", "ItemAhu", "ItemDe", "ItemFi", "ItemHa", "ItemHo", "ItemHu",
                                     "ItemI", "ItemKa", "ItemKu", "ItemMepa", "ItemNo", "ItemNu", "ItemTama", "ItemTi", "ItemTo" })
        {
            var item = (Item)Prefab(name, typeof(Rigidbody2D), typeof(Collider2D)).AddComponent(typeof(Item).Assembly.GetType(name));
            item.itemName = name;
            generator.items.Add(new GenerateObjectData { ratio = 1, prefab = item.gameObject });
        }
        var obstacle = Prefab("Obstacle", typeof(Rigidbody2D), typeof(Collider2D), typeof(EraseWhenOutOfLiveArea));
        obstacle.AddComponent<CollisionHeadGameOver>().Siin = "とげに　ささって　死んだ";
        var bonus = Stone("BonusStone");
        bonus.AddComponent<ScoreMultiplerOnDestroy>();
        generator.obstacles.Add(new GenerateObjectData { ratio = 1, prefab = obstacle });
        generator.obstacles.Add(new GenerateObjectData { ratio = 1, prefab = bonus });

        var progresser = Root("GameProgresser").AddComponent<GameProgresser>();
        progresser.backGround = backGround;
        progresser.stoneGenerator = generator;
        progresser.gameController = gameController;
        progresser.bgmManager = bgm;
        progresser.tetenEffect = itemEffect;
        progresser.player = ura ? Tohuatama(itemEffect) : Isiatama(itemEffect);

        var liveArea = Root("LiveArea", typeof(Collider2D));
        liveArea.tag = "LiveArea";
        liveArea.GetComponent<Collider2D>().isTrigger = true;
        Root("Ground", typeof(Ground), typeof(Collider2D)).transform.position = new Vector3(0, -170);
        if (ura)
        {
            var skywall = Root("Skywall", typeof(Collider2D), typeof(DamageAdderIsi2Ura), typeof(Skywall));
            skywall.transform.position = new Vector3(0, 200);
            var adder = skywall.GetComponent<DamageAdderIsi2Ura>();
            adder.damage_groupe_indexes = new[] { DamageGroupIsi2Ura.IsiStone };
            adder.collisionDestroyFlag = false;
        }
        else
        {
            Root("TopWall", typeof(TopWall), typeof(Collider2D)).transform.position = new Vector3(0, 200);
        }
    }

    static Player Isiatama(ItemEffect itemEffect)
    {
        var root = Root("Isiatama");
        root.transform.position = new Vector3(0, -120);
        var player = root.AddComponent<Isiatama>();
        player.moveSound = Sound(root, "move", 0.5f, false);
        player.rotateSpeed = 180;
        player.moveForce = 300;

        var head = Child(root, "Head", typeof(DamageReceiverIsichan2Omote), typeof(DamageAdderIsichan2Omote), typeof(IsiatamaHead),
            typeof(Animator), typeof(Rigidbody2D), typeof(SpringJoint2D), typeof(Collider2D), typeof(BulletShooter), typeof(ItemGetter));
        head.transform.position = new Vector3(0, -80);
        var receiver = head.GetComponent<DamageReceiverIsichan2Omote>();
        receiver.hp = 3;
        receiver.damage_groupe_indexes = new[] { DamageGroupIsichan2Omote.IsiatamaHead };
        var adder = head.GetComponent<DamageAdderIsichan2Omote>();
        adder.damage_groupe_indexes = new[] { DamageGroupIsichan2Omote.Stone };
        adder.collisionDestroyFlag = false;
        head.GetComponent<SpringJoint2D>().distance = 40;
        head.GetComponent<ItemGetter>().itemEffect = itemEffect;
        var bullet = Prefab("Bullet", typeof(IsiatamaBullet), typeof(DamageAdderIsichan2Omote), typeof(Rigidbody2D),
            typeof(Collider2D), typeof(EraseWhenOutOfLiveArea));
        bullet.GetComponent<DamageAdderIsichan2Omote>().damage_groupe_indexes = new[] { DamageGroupIsichan2Omote.Stone };
        var shooter = head.GetComponent<BulletShooter>();
        shooter.bulletPrefab = bullet;
        shooter.shootSpeed = 300;

        var body = Child(root, "Body", typeof(Body), typeof(Animator), typeof(Rigidbody2D), typeof(Collider2D));
        body.transform.position = new Vector3(0, -120);
        var neck = Child(root, "Neck", typeof(LineRenderer)).AddComponent<Neck>();
        neck.body = body;
        neck.head = head;
        return player;
    }

    static Player Tohuatama(ItemEffect itemEffect)
    {
        var root = Root("Tohuatama");
        root.transform.position = new Vector3(0, -140);
        Sound(root, "walk", 0.5f, false);
        var player = root.AddComponent<Tohuatama>();
        player.jumpSound = Sound(root, "jump", 0.5f, false);
        var head = Child(root, "Head", typeof(Head), typeof(DamageReceiverIsi2Ura), typeof(Animator), typeof(Collider2D), typeof(ItemGetter));
        head.transform.position = new Vector3(0, -110);
        head.GetComponent<DamageReceiverIsi2Ura>().damage_groupe_indexes = new[] { DamageGroupIsi2Ura.TohuHead };
        var getter = head.GetComponent<ItemGetter>();
        getter.itemEffect = itemEffect;
        getter.uraFlag = true;
        Child(root, "Body", typeof(Body), typeof(Animator), typeof(Rigidbody2D), typeof(Collider2D));
        return player;
    }

    /// <summary>A stone that the head and the bullets smash and score on, leaving a Smash effect.</summary>
    static GameObject Stone(string name)
    {
        var stone = Prefab(name, typeof(Stone), typeof(Rigidbody2D), typeof(Collider2D), typeof(DamageReceiverIsichan2Omote),
            typeof(DamageAdderIsichan2Omote), typeof(ScoreHolder), typeof(EraseWhenOutOfLiveArea));
        var receiver = stone.GetComponent<DamageReceiverIsichan2Omote>();
        receiver.damage_groupe_indexes = new[] { DamageGroupIsichan2Omote.Stone };
        var smash = Prefab("Smash").AddComponent<DisposeWhenAllParticleStoped>();
        smash.particles = new List<ParticleSystem> { Child(smash.gameObject, "Particles", typeof(ParticleSystem)).GetComponent<ParticleSystem>() };
        receiver.destroyed_effect_prefab = smash.gameObject;
        stone.GetComponent<DamageAdderIsichan2Omote>().damage_groupe_indexes = new[] { DamageGroupIsichan2Omote.IsiatamaHead };
        stone.GetComponent<ScoreHolder>().score = 100;
        return stone;
    }

    static GameObject IsiatamaStone()
    {
        var stone = Prefab("IsiatamaStone", typeof(Isiatamastone), typeof(Rigidbody2D), typeof(Collider2D), typeof(DamageAdderIsi2Ura),
            typeof(DamageReceiverIsi2Ura), typeof(ScoreHolder), typeof(EraseWhenOutOfLiveArea));
        stone.GetComponent<Isiatamastone>().explosionPrefab = Prefab("Explosion", typeof(ParticleSystem), typeof(DestroyOnParticleStop));
        stone.GetComponent<DamageAdderIsi2Ura>().damage_groupe_indexes = new[] { DamageGroupIsi2Ura.TohuHead };
        stone.GetComponent<DamageReceiverIsi2Ura>().damage_groupe_indexes = new[] { DamageGroupIsi2Ura.IsiStone };
        stone.GetComponent<ScoreHolder>().score = 100;
        return stone;
    }

    /// <summary>A scene object, inactive until the whole scene is built.</summary>
    static GameObject Root(string name, params Type[] components)
    {
        return Make(name, null, components);
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        return Make(name, parent, components);
    }

    /// <summary>Its components are added once it is inactive in the hierarchy, so that none wakes before the scene is built.</summary>
    static GameObject Make(string name, GameObject parent, Type[] components)
    {
        var go = new GameObject(name, Array.FindAll(components, t => t == typeof(RectTransform)));
        if (parent == null)
        {
            go.SetActive(false);
            _roots.Add(go);
        }
        else
        {
            go.transform.position = parent.transform.position;
            go.transform.parent = parent.transform;
        }
        foreach (var type in components)
            if (type != typeof(RectTransform)) go.AddComponent(type);
        return go;
    }

    /// <summary>A prefab under the inactive holder, so that its clones come out active.</summary>
    static GameObject Prefab(string name, params Type[] components)
    {
        return Child(_prefabs, name, components);
    }

    static AudioClip Clip(string name, float seconds)
    {
        return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
    }

    static AudioSource Sound(GameObject go, string clip, float seconds, bool playOnAwake)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = Clip(clip, seconds);
        source.playOnAwake = playOnAwake;
        return source;
    }
}
