using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job of ../shared/JOBS.md, each through the scenes as the example builds them.</summary>
public class JobTests
{
    [Theory]
    [InlineData("title", "high_score", "tutorial", "main")]
    [InlineData("title_ura", "low_score", "tutorial_ura", "main_ura")]
    public void TitleShowsTheBestAndSpaceOpensTheTutorialThenMain(string title, string best, string tutorial, string main)
    {
        // The best of 120 is written before the scene starts, so the title shows it on load, in
        // full-width digits.
        Game.Load(title, (best, 120));
        Assert.Equal("ハイスコア １２０", Game.Text("HighScore"));
        // GetKeyDown is true only on the frame a key goes down, so one frame with Space is one
        // press; the tutorial shows in Loaded after the following frame.
        Game.Run(1, KeyCode.Space);
        Game.Run(1);
        Assert.Equal(new[] { tutorial }, Game.Loaded);
        Assert.NotNull(Game.Find("TitleController"));
        Game.Run(1, KeyCode.Space);
        // Counting the Space frame, the loading scene is requested within 28 frames, a little
        // under half a second, and main follows within 4 more.
        Game.Run(27);
        Assert.Equal(new[] { tutorial, "loading" }, Game.Loaded);
        Game.Run(4);
        Assert.Equal(main, Game.Loaded.Last());
    }

    [Fact]
    public void BonusSwitchShowsOnceReleasedAndShiftSwapsTheTitles()
    {
        Game.Load("title", ("ura_released", 0));
        // GameObject.Find skips inactive objects, so this null means the switch is absent or
        // inactive; Shift then loads nothing.
        Assert.Null(Game.Find("OmoteUraMove"));
        Game.Run(1, KeyCode.LeftShift);
        Assert.Empty(Game.Loaded);
        Game.Load("title", ("ura_released", 1));
        Game.Run(1, KeyCode.RightShift);
        Assert.Equal(new[] { "title_ura" }, Game.Loaded);
        // A frame with no keys lets title_ura run its own frame before LeftShift goes down, so
        // either shift key switches back and forth.
        Game.Run(1);
        Game.Run(1, KeyCode.LeftShift);
        Assert.Equal(new[] { "title_ura", "title" }, Game.Loaded);
    }

    [Fact]
    public void TutorialTalksOneCharacterAtATimeOnTwoLines()
    {
        Game.Load("title");
        Game.Run(1, KeyCode.Space);
        // After Space and 31 more frames the talk shows only 5 to 7 characters, so characters are
        // added over frames. Once paused, 60 frames, one second, leave the text unchanged.
        Game.Run(31);
        var text = Object.FindObjectOfType<TalkWindow>().talkText;
        Assert.True(TalkWindowManager.IsTalking());
        Assert.StartsWith("いしあ", text.text);
        Assert.InRange(text.text.Length, 5, 7);
        TalkWindowManager.PauseTalk();
        var paused = text.text;
        Game.Run(60);
        Assert.Equal(paused, text.text);
        TalkWindowManager.ResumeTalk();
        // 1200 frames are 20 seconds, enough for the whole tutorial, which ends on two lines that
        // each end in a newline.
        Game.Run(1200);
        Assert.Equal("でも　おおきさや　くびの　ながさや　あたまの　かずには　げんかいが　あるよ\nいしを　あたまで　くだいて　スコアを　かせごう\n", text.text);
        Assert.False(TalkWindowManager.StartTalk("Tutorial9"));
        TalkWindowManager.StopTalk();
        Assert.False(TalkWindowManager.IsTalking());
        // Find sees only active objects, so this shows that no active window is left, not that it
        // was destroyed.
        Assert.Null(Game.Find("TalkWindow(Clone)"));
        Assert.True(TalkWindowManager.StartTalk("Tutorial2"));
        Game.Run(31);
        Assert.NotNull(Game.Find("TalkWindow(Clone)"));
        Assert.Contains("いしあ", text.text);
    }

    [Fact]
    public void ArrowsTurnEveryHeadSpacePushesThemHAddsAHeadAndRResets()
    {
        Game.Load("main");
        var isi = Game.Player;
        Game.Run(1, KeyCode.LeftArrow);
        Assert.Equal(3f, isi.head.transform.eulerAngles.z, 3);
        // One extra head raises the body's mass from 1 to 1.25; the head-loss test shows it going
        // back to 1.
        Game.Run(1, KeyCode.H);
        Assert.Equal(2, isi.headCount);
        Assert.Equal(1.25f, isi.body.GetComponent<Rigidbody2D>().mass);
        var extra = Game.Find("Head(Clone)");
        // The H frame held no arrow, so LeftArrow has been held for 1 + 29 = 30 frames at 3° each:
        // 30 × 3 = 90°. The extra head, added after the first turn, also reads 90°, so all heads
        // keep one angle.
        Game.Run(29, KeyCode.LeftArrow);
        Assert.Equal(90f, isi.head.transform.eulerAngles.z, 3);
        Assert.Equal(90f, extra.transform.eulerAngles.z, 3);
        // Facing 90°, the push points along −x with no y part, and both heads get the same x
        // velocity; the frame after, with no key, stops the sound and clears walk_flag.
        Game.Run(3, KeyCode.Space);
        var velocity = isi.head.GetComponent<Rigidbody2D>().velocity;
        Assert.True(velocity.x < 0 && System.Math.Abs(velocity.y) < 0.001f);
        Assert.Equal(velocity.x, extra.GetComponent<Rigidbody2D>().velocity.x);
        Assert.True(isi.moveSound.isPlaying);
        Assert.True(isi.body.GetComponent<Animator>().parameters["walk_flag"]);
        Assert.False(isi.head.GetComponent<Animator>().parameters["nico_flag"]);
        Game.Run(1);
        Assert.False(isi.moveSound.isPlaying);
        Assert.False(isi.body.GetComponent<Animator>().parameters["walk_flag"]);
        // The head is scaled by hand so that R has something to undo: its scale returns to 1 and
        // the extra head's joint distance to 0.
        isi.head.transform.localScale = new Vector3(3, 3, 1);
        Game.Run(1, KeyCode.R);
        Assert.Equal(1f, isi.head.transform.localScale.x);
        Assert.Equal(0f, extra.GetComponent<SpringJoint2D>().distance);
    }

    [Fact]
    public void GeneratorSpawnsFromTheTopAndAFeverSpawnsOneKindForItsTime()
    {
        Game.Load("main");
        var first = Game.Generator.GetComponentInChildren<Item>();
        // 65 frames, just over a second, give two stones, each scaled within [0.5, 2], starting
        // between y 40 and 180 and falling with y velocity below −30; the seed from Game.Load
        // makes these counts repeat.
        Game.Run(65);
        var stones = Host.Objects().Where(o => o.name == "Stone(Clone)").ToList();
        Assert.Equal(2, stones.Count);
        Assert.All(stones, s => Assert.InRange(s.transform.localScale.x, 0.5f, 2f));
        Assert.All(stones, s => Assert.InRange(s.transform.position.y, 40f, 180f));
        Assert.All(stones, s => Assert.True(s.GetComponent<Rigidbody2D>().velocity.y < -30));
        Assert.Equal(2, Game.Count<Item>());
        // Over the 110 frames after touching ItemFi the stones stay at 2 while items rise to
        // 15–25; 130 frames after the touch a third stone has come.
        Host.Touch(Game.Player.head.gameObject, Game.Spawn("ItemFi"));
        Game.Run(110);
        Assert.Equal(2, Game.Count("Stone(Clone)"));
        Assert.InRange(Game.Count<Item>(), 15, 25);
        Game.Run(20);
        Assert.Equal(3, Game.Count("Stone(Clone)"));
        // The generator's first item is still alive here and gone within 500 more frames; an
        // Object reads false once destroyed.
        Assert.True(first);
        Game.Run(500);
        Assert.False(first);
    }

    /// <summary>The player's looks and counters as the items change them.</summary>
    static string Looks(Isiatama isi)
    {
        var head = isi.head.transform;
        var body = isi.body.transform;
        var flags = isi.head.GetComponent<Animator>().parameters.Concat(isi.body.GetComponent<Animator>().parameters)
            .Where(p => p.Value && p.Key.EndsWith("trigger")).Select(p => " " + p.Key);
        return "heads " + isi.headCount + " head " + head.localScale.x + "x" + head.localScale.y + " body " + body.localScale.x + "x" + body.localScale.y
            + " neck " + head.GetComponent<SpringJoint2D>().distance + string.Concat(flags) + (isi.shooting ? " shooting" : "")
            + (head.parent == null ? " loose" : "");
    }

    /// <summary>
    /// Items are touched in the listed order, with one frame after each. ItemHa followed by
    /// ItemAfro leaves only afro_trigger set, and the neck stays at 40 except after ItemKu, which
    /// makes it 42.
    /// </summary>
    [Theory]
    [InlineData("ItemA", "heads 1 head 2x2 body 1x1 neck 40")]
    [InlineData("ItemABa", "heads 2 head 1x1 body 1x1 neck 40")]
    [InlineData("ItemAhu ItemABa", "heads 4 head 1x1 body 1x1 neck 40")]
    [InlineData("ItemAfro", "heads 1 head 1x1 body 1x1 neck 40 afro_trigger")]
    [InlineData("ItemHa", "heads 1 head 1x1 body 1x1 neck 40 hage_trigger")]
    [InlineData("ItemHa ItemAfro", "heads 1 head 1x1 body 1x1 neck 40 afro_trigger")]
    [InlineData("ItemDe", "heads 1 head 2x2 body 2x2 neck 40")]
    [InlineData("ItemHo", "heads 1 head 0.5x1 body 0.5x1 neck 40")]
    [InlineData("ItemHu", "heads 1 head 2x1 body 2x1 neck 40")]
    [InlineData("ItemKa", "heads 1 head 1x1 body 2x2 neck 40")]
    [InlineData("ItemKu", "heads 1 head 1x1 body 1x1 neck 42")]
    [InlineData("ItemNo", "heads 1 head 1x2 body 1x2 neck 40")]
    [InlineData("ItemNu", "heads 1 head 1x1 body 1x1 neck 40 nuge_trigger")]
    [InlineData("ItemTama", "heads 1 head 1x1 body 1x1 neck 40 shooting")]
    [InlineData("ItemTi", "heads 1 head 0.5x0.5 body 0.5x0.5 neck 40")]
    [InlineData("ItemTo", "heads 1 head 1x1 body 1x1 neck 40 loose")]
    public void EachItemChangesThePlayerThatTouchesIt(string items, string looks)
    {
        Game.Load("main");
        foreach (var item in items.Split(' '))
        {
            Host.Touch(Game.Player.head.gameObject, Game.Spawn(item));
            Game.Run(1);
        }
        Assert.Equal(looks, Looks(Game.Player));
    }

    [Theory]
    [InlineData("main", "ItemA")]
    [InlineData("main_ura", "あいてぇむ……")]
    public void PickingUpAnItemShowsItsNameWithTheFocusLinesAndRemovesIt(string scene, string shown)
    {
        Game.Load(scene);
        var item = Game.Spawn("ItemA");
        // No frame runs between the touch and the checks, so the name and the focus lines are
        // shown while the contact is handled.
        Host.Touch(Object.FindObjectOfType<Player>().head.gameObject, item);
        Assert.Equal(shown, Game.Text("ItemEffect"));
        Assert.NotNull(Game.Find("Shuchusen"));
        // After 100 frames the item is gone but its name still shows; by 125 frames neither the
        // name nor the focus lines is active.
        Game.Run(100);
        Assert.False(item);
        Assert.NotNull(Game.Find("ItemEffect"));
        Game.Run(25);
        Assert.Null(Game.Find("ItemEffect"));
        Assert.Null(Game.Find("Shuchusen"));
    }

    [Fact]
    public void TheHeadSmashesAStoneForItsScoreAndTheStoneHurtsTheHead()
    {
        Game.Load("main", ("high_score", 0));
        var head = Game.Player.head.gameObject;
        var stone = Game.Spawn("Stone");
        Host.Touch(head, stone);
        Game.Run(1);
        Assert.False(stone);
        Assert.Equal(1, Game.Count("Smash(Clone)"));
        Assert.Equal(2, head.GetComponent<DamageReceiverIsichan2Omote>().hp);
        Assert.Equal("スコア１００", Game.Text("Score"));
        Assert.Equal("ハイスコア１００", Game.Text("HighScore"));
        // A stone gives 100, and BonusStone brings the total to 400, so it is worth 300.
        Host.Touch(head, Game.Spawn("BonusStone"));
        Game.Run(1);
        Assert.Equal(400, GameController.score);
    }

    [Fact]
    public void ABeatenMainHeadGivesWayToTheFirstExtraHeadThenTheRunEnds()
    {
        Game.Load("main");
        var isi = Game.Player;
        Game.Run(1, KeyCode.H);
        var main = isi.head;
        main.GetComponent<DamageReceiverIsichan2Omote>().hp = 1;
        Host.Touch(main.gameObject, Game.Spawn("Stone"));
        Game.Run(1);
        // With hp 1, one stone beats the main head. The first extra head, Head(Clone), takes its
        // place, the count drops to 1, the mass returns to 1 and no game-over text is shown.
        Assert.False(main);
        Assert.Equal("Head(Clone)", isi.head.gameObject.name);
        Assert.Equal(1, isi.headCount);
        Assert.Equal(1f, isi.body.GetComponent<Rigidbody2D>().mass);
        Assert.Equal("", Game.Siin);
        isi.head.GetComponent<DamageReceiverIsichan2Omote>().hp = 1;
        // Losing the last head ends the run within the touch itself, with no frame in between.
        Host.Touch(isi.head.gameObject, Game.Spawn("Stone"));
        Assert.Equal("頭が　なくなってしまった", Game.Siin);
    }

    [Fact]
    public void AfterItemTamaEveryHeadFiresAlongItsFacingOncePerInterval()
    {
        Game.Load("main");
        var isi = Game.Player;
        Game.Run(1, KeyCode.H);
        Host.Touch(isi.head.gameObject, Game.Spawn("ItemTama"));
        // With two heads each volley is two bullets. The first comes in the frame after the touch,
        // frames 2 to 6 add none and frames 7 to 9 add the next, so the interval lies between 6
        // and 8 frames.
        Game.Run(1);
        Assert.Equal(2, Game.Count("Bullet(Clone)"));
        Game.Run(5);
        Assert.Equal(2, Game.Count("Bullet(Clone)"));
        Game.Run(3);
        Assert.Equal(4, Game.Count("Bullet(Clone)"));
        // The heads face 0°, so the bullet flies straight up at 300.
        var velocity = Game.Find("Bullet(Clone)").GetComponent<Rigidbody2D>().velocity;
        Assert.Equal(0f, velocity.x, 3);
        Assert.Equal(300f, velocity.y, 3);
    }

    [Fact]
    public void TheBodyLeavingTheLiveAreaEndsTheRun()
    {
        Game.Load("main");
        Host.Leave(Game.Player.body.gameObject, Game.Find("LiveArea"));
        Assert.Equal("画面外に　出てしまった", Game.Siin);
    }

    [Fact]
    public void GameOverShowsTheCauseStopsTheRunSavesTheBestAndSpaceGoesBackToTitle()
    {
        Game.Load("main", ("high_score", 0), ("ura_released", 1));
        // A second object with GameController and SoundManager is added; the rest of the test
        // expects the run to behave as it would with one.
        new GameObject("Second", typeof(GameController), typeof(SoundManager));
        Game.Run(1);
        GameController.AddScore(120);
        Game.Run(60);
        GameController.GameOvered("おわり");
        Assert.Equal("おわり", Game.Siin);
        Assert.Equal("１２０", GameOverPanel.instance.scoreString.text);
        Assert.NotNull(Game.Find("Shuchusen"));
        Game.Run(1);
        Assert.Equal(0, Game.Count<Item>());
        Assert.Equal(0, Game.Count("BGM(Clone)"));
        Assert.False(Game.Find("Isiatama").GetComponent<Isiatama>().enabled);
        // For 120 frames after game over the stone count stays the same.
        var stones = Game.Count("Stone(Clone)");
        Game.Run(120);
        Assert.Equal(stones, Game.Count("Stone(Clone)"));
        // Nothing loads within the Space frame and 25 more; the title has loaded within 10 frames
        // after that, so the return takes between 26 and 36 frames.
        Game.Run(1, KeyCode.Space);
        Game.Run(25);
        Assert.Empty(Game.Loaded);
        Game.Run(10);
        Assert.Equal(new[] { "title" }, Game.Loaded);
        Assert.Equal(120, PlayerPrefs.GetInt("high_score", 0));
    }

    [Fact]
    public void MusicStartsOneFrameInAndSoundsTellTheirLength()
    {
        Game.Load("main");
        Assert.Equal(0, Game.Count("BGM(Clone)"));
        Game.Run(1);
        Assert.True(Game.Find("BGM(Clone)").GetComponent<AudioSource>().isPlaying);
        var bgm = Object.FindObjectOfType<BGMManager>();
        Assert.False(bgm.StartBGM(1));
        Assert.Equal(1, Game.Count("BGM(Clone)"));
        bgm.StopBGM();
        Game.Run(1);
        Assert.Equal(0, Game.Count("BGM(Clone)"));
        Assert.Equal(0.25f, SoundManager.instance.Play(0, 2f));
        Assert.Equal(-1f, SoundManager.instance.Play(1));
    }

    [Fact]
    public void FadeOutLowersTheTrackUntilItStopsAndFadeInBringsOneUp()
    {
        Game.Load("main");
        Game.Run(1);
        var bgm = Object.FindObjectOfType<BGMManager>();
        var track = Game.Find("BGM(Clone)").GetComponent<AudioSource>();
        // The volume falls about 0.5 in 30 frames, so from 1 it reaches 0 in about 60 frames, and
        // by frame 61 the track object is gone.
        Assert.True(bgm.FadeOut());
        Game.Run(30);
        Assert.InRange(track.volume, 0.45f, 0.55f);
        Game.Run(31);
        Assert.Equal(0, Game.Count("BGM(Clone)"));
        Assert.False(bgm.FadeOut());
        Assert.False(bgm.FadeIn(1));
        Assert.True(bgm.FadeIn(0));
        track = Game.Find("BGM(Clone)").GetComponent<AudioSource>();
        Assert.Equal(0f, track.volume);
        // The fade-in rises at the same pace, about 0.5 in 30 frames, and after 70 frames it reads
        // exactly 1, so the volume stops at 1.
        Game.Run(30);
        Assert.InRange(track.volume, 0.45f, 0.55f);
        Game.Run(40);
        Assert.Equal(1f, track.volume);
    }

    [Fact]
    public void TheTofuWalksFacesItsWayJumpsOncePerLandingAndDiesByItsHead()
    {
        Game.Load("main_ura", ("low_score", 0));
        var tohu = Object.FindObjectOfType<Tohuatama>();
        var walk = tohu.GetComponent<AudioSource>();
        Game.Run(1, KeyCode.RightArrow);
        Assert.Equal(1.5f, tohu.transform.position.x, 3);
        Assert.True(walk.isPlaying);
        Assert.True(tohu.body.GetComponent<Animator>().parameters["walk_flag"]);
        // With LeftShift held, one frame to the left moves the tofu from 1.5 to −98.5, a step of
        // 100, and its x scale turns negative so that it faces left.
        Game.Run(1, KeyCode.LeftArrow, KeyCode.LeftShift);
        Assert.Equal(-98.5f, tohu.transform.position.x, 3);
        Assert.True(tohu.transform.localScale.x < 0);
        Game.Run(1);
        Assert.False(walk.isPlaying);
        var body = tohu.body.GetComponent<Rigidbody2D>();
        // Space sets an upward velocity of 100/60. A second press without landing leaves it at
        // 100/60, while after touching Ground the next press raises it to 200/60, one more jump's
        // worth.
        Game.Run(1, KeyCode.Space);
        Assert.Equal(100f / 60, body.velocity.y, 3);
        Game.Run(1);
        Game.Run(1, KeyCode.Space);
        Assert.Equal(100f / 60, body.velocity.y, 3);
        Game.Run(1);
        Host.Touch(tohu.body.gameObject, Game.Find("Ground"));
        Game.Run(1, KeyCode.Space);
        Assert.Equal(200f / 60, body.velocity.y, 3);
        Host.Touch(Game.Find("Skywall"), Game.Spawn("IsiatamaStone"));
        Assert.Equal(100, GameController.score);
        var stone = Game.Spawn("IsiatamaStone");
        Host.Touch(stone, Game.Find("Ground"));
        Game.Run(1);
        Assert.False(stone);
        Assert.Equal(1, Game.Count("Explosion(Clone)"));
        Host.Touch(Game.Spawn("IsiatamaStone"), tohu.head.gameObject);
        Assert.Equal("いしあたまーるちゃんの頭を落としてしまった……", Game.Siin);
    }

    [Fact]
    public void TheNeckTapersSpentEffectsAndStrayObjectsGoAndRotatersSpin()
    {
        Game.Load("main");
        var isi = Game.Player;
        // With the body at scale 2 and the head at 0.5, the neck is 20 wide at the body and 5 at
        // the head, 10 per unit of scale at each end.
        isi.body.transform.localScale = new Vector3(2, 2, 1);
        isi.head.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        Game.Run(1);
        var line = Game.Find("Neck").GetComponent<LineRenderer>();
        Assert.Equal((20f, 5f), (line.startWidth, line.endWidth));
        Assert.Equal((isi.body.transform.position.y, 1f), (line.positions[0].y, line.positions[0].z));
        Assert.Equal(isi.head.transform.position.y, line.positions[1].y);
        var stray = Game.Spawn("Stone");
        Host.Leave(stray, Game.Find("LiveArea"));
        Host.Touch(isi.head.gameObject, Game.Spawn("Stone"));
        Game.Run(1);
        Assert.False(stray);
        Assert.Equal(1, Game.Count("Smash(Clone)"));
        Game.Run(60);
        Assert.Equal(0, Game.Count("Smash(Clone)"));
        GameController.GameOvered("おわり");
        // 15 frames after game over the focus lines read 90° around z, and 15 frames into the
        // title the logo reads 90° around x.
        Game.Run(15);
        Assert.Equal(90f, Game.Find("Shuchusen").transform.eulerAngles.z, 3);
        Game.Load("title");
        Game.Run(15);
        Assert.Equal(90f, Game.Find("Logo").transform.eulerAngles.x, 3);
    }
}
