/*
 * Drives the game through the Game and Host helpers and checks its rules from outside. Each test
 * loads a scene, changes a few fields or touches two objects together, runs a set number of
 * frames, then asserts on what results: window text, object counts, the death message, score or
 * saved prefs. Score, high score and PlayerPrefs are static or global, so every test begins with
 * Game.Load before acting.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Each row gives raw talk text with inline tags, a frame count, and the text and talking state
    /// expected afterwards. The rows expect "&lt;&lt;" to show one "&lt;", an unknown tag such as
    /// "&lt;what=1&gt;" to stay as literal text, and "&lt;end&gt;" to be the only tag that stops
    /// the talk.
    /// </summary>
    [Theory]
    [InlineData("a<br>b<br>c", 60, "b\nc\n", true)]
    [InlineData("a<<b", 30, "a<b\n", true)]
    [InlineData("a<what=1>b", 30, "a<what=1>b\n", true)]
    [InlineData("a<waits=1>b", 50, "a\n", true)]
    [InlineData("<speed=60>abcdef", 20, "abcdef\n", true)]
    [InlineData("ab<clear>cd", 60, "cd\n", true)]
    [InlineData("ab<pause>cd", 60, "ab\n", true)]
    [InlineData("ab<end>cd", 60, "ab\n", false)]
    public void TalkCommands(string talk, int frames, string shown, bool talking)
    {
        Game.Load("title");
        // StartTalk has to succeed first, or there is no TalkWindow for FindObjectOfType to
        // return.
        Assert.True(TalkWindowManager.StartTalk("Tutorial2"));
        var window = Object.FindObjectOfType<TalkWindow>();
        window.SetText(talk);
        Game.Run(frames);
        Assert.Equal(shown, window.talkText.text);
        Assert.Equal(talking, TalkWindowManager.IsTalking());
    }

    /// <summary>
    /// A fever is started by touching the head with the item. Over 100 frames its kind must gain
    /// more than 10 objects, and the other two kinds must not change at all.
    /// </summary>
    [Theory]
    [InlineData("main", "ItemFi", "Item")]
    [InlineData("main", "ItemI", "Stone")]
    [InlineData("main", "ItemMepa", "Obstacle")]
    [InlineData("main_ura", "ItemFi", "Item")]
    public void AFeverSpawnsOnlyItsKind(string scene, string item, string kind)
    {
        Game.Load(scene);
        var before = Kinds();
        Host.Touch(Object.FindObjectOfType<Player>().head.gameObject, Game.Spawn(item));
        Game.Run(100);
        var after = Kinds();
        foreach (var k in new[] { "Item", "Stone", "Obstacle" })
            Assert.True(k == kind ? after[k] > before[k] + 10 : after[k] == before[k], k);
    }

    /// <summary>
    /// Groups clone counts into three buckets. Stone adds up two prefabs, and Obstacle also counts
    /// BonusStone clones.
    /// </summary>
    static System.Collections.Generic.Dictionary<string, int> Kinds()
    {
        return new System.Collections.Generic.Dictionary<string, int>
        {
            ["Item"] = Game.Count<Item>(),
            ["Stone"] = Game.Count("Stone(Clone)") + Game.Count("IsiatamaStone(Clone)"),
            ["Obstacle"] = Game.Count("Obstacle(Clone)") + Game.Count("BonusStone(Clone)"),
        };
    }

    [Fact]
    public void ItemsAreChosenByTheirRatios()
    {
        Game.Load("main");
        var generator = Game.Generator;
        // Only ItemA and ItemKu are kept, so every fever spawn is one of the two.
        generator.items = generator.items.Where(d => d.prefab.name == "ItemA" || d.prefab.name == "ItemKu").ToList();
        // Gives ItemKu ratio 3. The asserted range 0.15–0.35 is centred on 0.25, the ItemA share
        // of a 1:3 split.
        generator.items[1] = new GenerateObjectData { ratio = 3, prefab = generator.items[1].prefab };
        generator.feverFrequency = 60;
        generator.StartFever(StoneGenerator.ObjectKind.Item, 5);
        Game.Run(300);
        float a = Game.Count("ItemA(Clone)"), ku = Game.Count("ItemKu(Clone)");
        Assert.InRange(a / (a + ku), 0.15f, 0.35f);
    }

    /// <summary>
    /// The multi-cause rows pin down which message wins. Wide and tall together, or thin and flat
    /// together, give their own combined message. Wide with flat gives the flat message. Among
    /// nuge, hage, afro and shoot, the first one listed wins.
    /// </summary>
    [Theory]
    [InlineData("wide", "太すぎて　なんか　死んだ")]
    [InlineData("tall", "伸びすぎて　そーめんみたくなって　死んだ")]
    [InlineData("wide tall", "でかすぎて　見えない壁に挟まれて　潰れた")]
    [InlineData("thin", "細すぎて　折れてしまった")]
    [InlineData("flat", "平べったすぎて　やっぱり　死んじゃった")]
    [InlineData("thin flat", "ちちゃすぎて　見えなくなってしまった")]
    [InlineData("wide flat", "平べったすぎて　やっぱり　死んじゃった")]
    [InlineData("wide flipped", "太すぎて　なんか　死んだ")]
    [InlineData("heads", "頭が増えすぎて　アイデンティティが　崩壊した")]
    [InlineData("neck", "首が伸びすぎて　頭に　血が回らなくなった")]
    [InlineData("nuge hage afro shoot", "服が脱げすぎて　恥ずかしさのあまり　死んだ")]
    [InlineData("hage afro shoot", "はげすぎて　頭がてかりすぎて　死んだ")]
    [InlineData("afro shoot", "アフロにしすぎて　頭の重さに　耐えられなくなった")]
    [InlineData("shoot", "頭から　弾を発射しすぎて　魂が抜けてしまった")]
    [InlineData("obstacle", "とげに　ささって　死んだ")]
    public void EachDeathRuleEndsTheRunWithItsMessage(string causes, string message)
    {
        Game.Load("main");
        var isi = Game.Player;
        var head = isi.head.transform;
        foreach (var cause in causes.Split(' '))
        {
            var s = head.localScale;
            switch (cause)
            {
                case "wide": head.localScale = new Vector3(500, s.y, 1); break;
                case "tall": head.localScale = new Vector3(s.x, 500, 1); break;
                case "thin": head.localScale = new Vector3(0.05f, s.y, 1); break;
                case "flat": head.localScale = new Vector3(s.x, 0.05f, 1); break;
                // The head and body are mirrored, yet the row still expects the wide message, so a
                // negative x scale must count by its size.
                case "flipped": head.localScale = new Vector3(-s.x, s.y, 1); isi.body.transform.localScale = new Vector3(-1, 1, 1); break;
                // With the limit set to 1, a single duplicate head is enough to go over it.
                case "heads": isi.headCountLimit = 1; isi.DuplicateHead(); break;
                case "neck": head.GetComponent<SpringJoint2D>().distance = 71; break;
                case "nuge": isi.nugeLimit = 0; isi.Nugeru(); break;
                case "hage": isi.hageLimit = 0; isi.Hagaru(); break;
                case "afro": isi.afroLimit = 0; isi.Afrize(); break;
                case "shoot": isi.shootItemLimit = 0; isi.Shootablize(); break;
                case "obstacle": Host.Touch(head.gameObject, Game.Spawn("Obstacle")); break;
            }
        }
        // Game.Siin is read after 15 frames, giving the death check time to run and set the
        // message.
        Game.Run(15);
        Assert.Equal(message, Game.Siin);
    }

    /// <summary>
    /// Bullet on stone: hp 2 drops to 1, scores 100, and the bullet is gone. Head on stone: hp
    /// drops but nothing scores, and the head stays. Bullet on head: the hp of 3 is untouched.
    /// </summary>
    [Theory]
    [InlineData("Bullet", "Stone", 100, 1, false)]
    [InlineData("Head", "Stone", 0, 1, true)]
    [InlineData("Bullet", "Head", 0, 3, true)]
    public void DamageNeedsASharedGroupAndOnlyTheHeadWaitsForTheKillToScore(string attacker, string target, int score, int hp, bool attackerStays)
    {
        Game.Load("main");
        var head = Game.Player.head.gameObject;
        var a = attacker == "Head" ? head : Object.Instantiate(head.GetComponent<BulletShooter>().bulletPrefab);
        var b = target == "Head" ? head : Game.Spawn(target);
        // Stone hp is set to 2 so one hit leaves it alive at 1 and scoring can't come from a kill.
        if (target == "Stone") b.GetComponent<DamageReceiverIsichan2Omote>().hp = 2;
        Host.Touch(a, b);
        Game.Run(1);
        Assert.Equal(score, GameController.score);
        Assert.Equal(hp, b.GetComponent<DamageReceiverIsichan2Omote>().hp);
        // The cast uses Unity's object bool check, which is false once the object has been
        // destroyed.
        Assert.Equal(attackerStays, (bool)a);
    }

    /// <summary>
    /// First row: 10 + 999999995 would be 1000000005, so it is capped at 999999999. Second row: 7 ×
    /// 1.5 = 10.5, truncated to 10. Third row: in main_ura the best stays 7 after the score drops
    /// to 4.
    /// </summary>
    [Theory]
    [InlineData("main", 10, 1f, 999999995, 999999999, "high_score")]
    [InlineData("main", 7, 1.5f, 0, 10, "high_score")]
    [InlineData("main_ura", 7, 1f, -3, 7, "low_score")]
    public void ScoreIsCappedOnAddTruncatedOnMultiplyAndTheBestIsSavedOnLeaving(string scene, int add, float ratio, int add2, int best, string key)
    {
        Game.Load(scene, (key, 0));
        GameController.AddScore(add);
        GameController.MultipleScore(ratio);
        GameController.AddScore(add2);
        Assert.Equal(best, GameController.highScore);
        // Leaving for the title scene is the point where the best score is written to PlayerPrefs
        // under the given key.
        Game.Load("title");
        Assert.Equal(best, PlayerPrefs.GetInt(key, 0));
    }
}
