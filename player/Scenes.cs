// What the scene files would hold: Splash and MainScene built from code, with every field that the
// scripts read wired. Sprites and clips are blank placeholders named for what they show.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// These are paired by index with binsX: each curve ends over the x in the same slot, so
    /// GreenCurve ends at x -3 and TrashCurve at x 0.
    /// </summary>
    static readonly string[] curves = { "GreenCurve", "RedCurve", "BlueCurve", "YellowCurve", "TrashCurve" };
    static readonly float[] binsX = { -3, -1, 1, 3, 0 };

    public static void Splash()
    {
        Show(Make("Title", 0, 0), "title", 0);
        GameObject fade = Make("Fade", 0, 0);
        // The black Fade sits above the title but starts fully transparent, so Screen leaves it
        // out until its alpha rises.
        Show(fade, "black", 1).color = new Color(1, 1, 1, 0);
        fade.AddComponent<BlackFade>();
    }

    public static void MainScene()
    {
        GameObject courier = Make("Courier", 0, 0);
        courier.tag = "Player";
        Show(courier, "courier", 3);
        courier.AddComponent<Collider2D>().radius = 0.5f;
        XboxControls controls = courier.AddComponent<XboxControls>();
        character_script cs = courier.AddComponent<character_script>();
        cs.xboxcont = controls;
        // The four corners, at x ±6 and y ±3, are bare points with no renderer; the piles are
        // built on them below.
        cs.ul = Make("ul", -6, 3).transform;
        cs.ur = Make("ur", 6, 3).transform;
        cs.dl = Make("dl", -6, -3).transform;
        cs.dr = Make("dr", 6, -3).transform;

        GameObject scoreHandler = Make("ScoreHandler", 0, 0);
        scoreHandler.tag = "ScoreHandler";
        MultiplierScript multiplier = scoreHandler.AddComponent<MultiplierScript>();
        Sound(scoreHandler, "level up", 1);
        GameObject hud = Make("HUD", 0, 0);
        // The HUD's Canvas keeps sorting order 0, so both texts under it show on the screen.
        hud.AddComponent<Canvas>();
        multiplier.multiText = Make("MultiText", -7, 4, hud).AddComponent<Text>();
        multiplier.scoreText = Make("ScoreText", 6, 4, hud).AddComponent<Text>();
        for (int i = 1; i <= 5; i++)
        {
            GameObject pip = Make("Pip" + i, -7 + i * 0.5f, 3.5f);
            pip.tag = "multim" + i;
            // At order -2 the pip is off the screen; the five pips stand at x -6.5, -6, -5.5, -5
            // and -4.5.
            Show(pip, "pip", -2);
        }
        for (int i = 1; i <= 3; i++)
        {
            GameObject marker = Make("LostLife" + i, 5 + i * 0.5f, 3.5f);
            marker.tag = "hp" + i;
            // The lost-life markers, at x 5.5, 6 and 6.5, start off the screen at order -1.
            Show(marker, "lost life", -1);
        }

        // There is one prefab per button, and all four piles share them.
        GameObject[] letters = { Letter("A"), Letter("B"), Letter("X"), Letter("Y") };
        Sprite[] posts = Enumerable.Range(0, 5).Select(i => new Sprite { name = "post" + i }).ToArray();
        // This is the same order as the piles, so MailPile1 stands at ul (-6, 3), MailPile2 at ur,
        // MailPile3 at dl and MailPile4 at dr.
        Transform[] corners = { cs.ul, cs.ur, cs.dl, cs.dr };
        GameObject[] piles = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            piles[i] = Make("MailPile" + (i + 1), corners[i].position.x, corners[i].position.y);
            Show(piles[i], "post0", 0);
            Sound(piles[i], "sort", 0.3f);
            // The courier's 0.5 and a pile's 1 make them touch when their centres are less than
            // 1.5 units apart.
            piles[i].AddComponent<Collider2D>().radius = 1;
            MailPileScript pile = piles[i].AddComponent<MailPileScript>();
            (pile.letterA, pile.letterB, pile.letterX, pile.letterY) = (letters[0], letters[1], letters[2], letters[3]);
            (pile.post0, pile.post1, pile.post2, pile.post3, pile.post4) = (posts[0], posts[1], posts[2], posts[3], posts[4]);
            pile.multiplierScript = multiplier;
            for (int c = 0; c < curves.Length; c++)
            {
                // From the pile, over the middle of the screen, down into its bin at the bottom.
                GameObject curve = Make(curves[c], 0, 0, piles[i]);
                curve.AddComponent<BezierCurve>();
                // BezierCurve reads its children in order, so p0, p1 and p2 must be made in this
                // order; for MailPile1's GreenCurve they are (-6, 3), (0, 4) and (-3, -4.5), in
                // world coordinates.
                Make("p0", corners[i].position.x, corners[i].position.y, curve);
                Make("p1", 0, 4, curve);
                Make("p2", binsX[c], -4.5f, curve);
            }
        }

        GameObject meter = Make("OverflowMeter", 0, -4);
        Show(meter, "overflow meter", 2);
        Sound(meter, "warning", 2);
        MailCounting counting = meter.AddComponent<MailCounting>();
        (counting.MailPile1, counting.MailPile2, counting.MailPile3, counting.MailPile4) = (piles[0], piles[1], piles[2], piles[3]);
        counting.gameOverScript = cs;

        GameObject music = Make("Music", 0, 0);
        // Because of playOnAwake, the scene load starts the 4-second intro; MusicScript gets the
        // 8-second loop clip.
        AudioSource musicSource = Sound(music, "music intro", 4);
        musicSource.playOnAwake = true;
        MusicScript musicScript = music.AddComponent<MusicScript>();
        musicScript.MusicStartClip = musicSource.clip;
        musicScript.MusicLoopClip = new AudioClip { name = "music loop", length = 8 };

        GameObject panel = Make("GameOverPanel", 0, 0);
        // The panel and its FinalScore canvas both start at order -10, so neither the panel nor
        // the final score text shows.
        Show(panel, "game over", -10);
        Sound(panel, "end", 3);
        WinLoseScript winLose = panel.AddComponent<WinLoseScript>();
        (winLose.cs, winLose.countScript, winLose.scoreScript, winLose.MainMusic) = (cs, counting, multiplier, musicSource);
        GameObject finalScore = Make("FinalScore", 0, 0, panel);
        finalScore.AddComponent<Canvas>().sortingOrder = -10;
        finalScore.AddComponent<Text>();

        Make("BinParticles", 0, -4.5f);
        Make("Reset", 0, 0).AddComponent<ResetScript>();
    }

    // A prefab is an asset: it is made like an object but kept out of the scene.
    static GameObject Letter(string button)
    {
        GameObject letter = new GameObject("Letter" + button) { tag = button };
        // The constructor adds every object to the roots; removing it keeps the prefab out of
        // Engine.Active, so it runs no frames, cannot be found and never shows, while Instantiate
        // copies do join the scene.
        Engine.roots.Remove(letter);
        Show(letter, "letter " + button, 4);
        letter.AddComponent<Animator>();
        Sound(letter, "trash", 0.5f);
        letter.AddComponent<LetterScript>();
        return letter;
    }

    static GameObject Make(string name, float x, float y, GameObject parent = null)
    {
        GameObject o = new GameObject(name);
        // Position is set before the parent because the parent setter keeps world positions, so x
        // and y are world coordinates even for children.
        o.transform.position = new Vector3(x, y, 0);
        if (parent != null) o.transform.parent = parent.transform;
        return o;
    }

    static SpriteRenderer Show(GameObject o, string sprite, int sortingOrder)
    {
        SpriteRenderer renderer = o.AddComponent<SpriteRenderer>();
        // The sprite is a fresh one with only a name, and the renderer's colour starts opaque.
        renderer.sprite = new Sprite { name = sprite };
        renderer.sortingOrder = sortingOrder;
        return renderer;
    }

    static AudioSource Sound(GameObject o, string clip, float length)
    {
        AudioSource source = o.AddComponent<AudioSource>();
        // The length is in seconds and is counted down by frames; the source stays silent until
        // Play, or a scene load with playOnAwake, starts it.
        source.clip = new AudioClip { name = clip, length = length };
        return source;
    }
}
