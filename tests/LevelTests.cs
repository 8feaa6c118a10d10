/*
 * Checks a level's gameplay through the HUD that Scenes.Play returns for a level number. The tests
 * drive its aim, charge and fire handlers, send collision messages and wait set times. They then
 * assert on the shot's start and velocity, the camera, countdown and tutorial texts, the buttons
 * and the saved preferences. Aim and Charge each press a HUD control, hold it for a number of
 * frames and release it. Each test counts angle and force in frames, so these helpers set the
 * numbers the asserts expect.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
    public LevelTests()
    {
        Engine.Reset();
    }

    /// <summary>
    /// Holds angle-up for the given frames and then releases it; the angle rises one per frame from
    /// 1, so 10 frames give 11 and 29 frames give 30.
    /// </summary>
    static void Aim(HUD hud, int frames)
    {
        hud.subirAngulo();
        Scenes.Frames(frames);
        hud.Soltar();
    }

    /// <summary>
    /// Holds the charge for the given frames and then releases it; each frame adds 0.3, so 10
    /// frames give 3.
    /// </summary>
    static void Charge(HUD hud, int frames)
    {
        hud.Lanzar();
        Scenes.Frames(frames);
        hud.Soltar();
    }

    /// <summary>The newest shot, once its BalaRed has started.</summary>
    static Rigidbody2D Shot()
    {
        // Last() throws on an empty result, so callers wait until a BalaRed exists before calling
        // this.
        return Object.FindObjectsOfType<BalaRed>().Last().proyectil;
    }

    [Fact]
    public void FireLaunchesAShotWithTheAimAndTheChargeThenWaitsForTheComputer()
    {
        // After the 4 s countdown, 29 frames of aiming reach 30 degrees; the force is copied
        // because firing resets it to 0.
        var hud = Scenes.Play(2);
        Scenes.Wait(4f);
        var animator = GameObject.Find("catapulta").GetComponent<Animator>();
        Aim(hud, 29);
        Charge(hud, 10);
        var force = hud.force;

        // Firing sets the catapult's shoot flag at once, but the shot only appears between 0.25 s
        // and 0.30 s later.
        hud.Disparo();
        Assert.True(animator.GetBool("shoot"));
        Scenes.Wait(0.25f);
        Assert.Empty(Object.FindObjectsOfType<BalaRed>());
        Scenes.Wait(0.05f);
        Scenes.Frames(1);
        var shot = Shot();
        // The shot starts at (10, 5) and goes left: x velocity is -cos(30°)·force and y velocity
        // is sin(30°)·force.
        Assert.Equal(10f, shot.position.x);
        Assert.Equal(5f, shot.position.y);
        Assert.Equal(-Mathf.Cos(30 * Mathf.Deg2Rad) * force, shot.velocity.x, 4);
        Assert.Equal(Mathf.Sin(30 * Mathf.Deg2Rad) * force, shot.velocity.y, 4);
        Assert.Equal(0f, hud.force);
        Assert.Equal(0f, hud.forceBar.size);
        Assert.False(hud.fireButton.gameObject.activeSelf);

        // By now the shoot flag is back to false; the computer's turn follows this call.
        hud.Disparo();
        Assert.False(animator.GetBool("shoot"));
        // Times from this call: one shot still at 7.5 s, a shot at x -10 by 8.5 s, fire button
        // hidden at 15 s and shown by 16 s.
        Scenes.Wait(7.5f);
        Assert.Single(Object.FindObjectsOfType<BalaRed>());
        Scenes.Wait(1f);
        Assert.Equal(-10f, Shot().position.x);
        Scenes.Wait(6.5f);
        Assert.False(hud.fireButton.gameObject.activeSelf);
        Scenes.Wait(1f);
        Assert.True(hud.fireButton.gameObject.activeSelf);

        // Player 1 fires right.
        hud.playerWhoIsIt = 1;
        Charge(hud, 10);
        hud.Disparo();
        Assert.True(animator.GetBool("shoot"));
        Scenes.Wait(0.3f);
        Scenes.Frames(1);
        // A positive x velocity shows the direction flips with the player number.
        Assert.True(Shot().velocity.x > 0f);
    }

    [Fact]
    public void ABulletOnAKingEndsTheFight()
    {
        var hud = Scenes.Play(2);
        // A bullet-tagged hit on the enemy king wins: the text reads YOU WIN, the "level"
        // preference becomes 2 and the result panel shows.
        hud.enemiy.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("bullet") { tag = "bullet" }));
        Scenes.Frames(1);
        Assert.Equal("YOU WIN", hud.txtGanador.text);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.True(hud.gameResults.activeSelf);

        // On level 3 a bullet on the player's king loses, the next-level button stays hidden and
        // the results still show.
        Engine.Reset();
        hud = Scenes.Play(3);
        GameObject.Find("Player(Clone)").SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("bullet") { tag = "bullet" }));
        Scenes.Frames(1);
        Assert.Equal("YOU LOSE", hud.txtGanador.text);
        Assert.False(hud.nextButton.activeSelf);
        Assert.True(hud.gameResults.activeSelf);
    }

    [Fact]
    public void TheLevelOpensWithTheFortressBesideTheCatapult()
    {
        // The saved music volume of 0.25 must reach the level music; the grill is placed at (4,
        // 5.5) with scale 2, its sprite hidden and the player's king as its child.
        PlayerPrefs.SetFloat("musicVol", 0.25f);
        Scenes.Play(2);
        var grill = GameObject.Find("Grill");
        Assert.Equal(new Vector3(4f, 5.5f, 0f), grill.transform.position);
        Assert.Equal(2f, grill.transform.localScale.x);
        Assert.Equal(2f, grill.transform.localScale.y);
        Assert.False(grill.GetComponent<SpriteRenderer>().enabled);
        Assert.Same(grill.transform, GameObject.Find("Player(Clone)").transform.parent);
        Assert.Null(GameObject.Find("walls"));
        Assert.Equal(0.25f, GameObject.Find("LevelMusic").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void TheCountdownHidesTheButtonsAndEndsInTheChosenLanguage()
    {
        PlayerPrefs.SetString("Idioma", "en_US");
        var hud = Scenes.Play(2);
        var text = GameObject.Find("Fight").GetComponent<Text>();
        // The countdown reads 3, 2, 1 a second apart and then the word for the saved language; 0.7
        // s later the text hides and the buttons show.
        Assert.Equal("3", text.text);
        Assert.False(hud.fireButton.gameObject.activeSelf);
        Assert.False(hud.botonArriba.gameObject.activeSelf);
        Scenes.Wait(1f);
        Assert.Equal("2", text.text);
        Scenes.Wait(1f);
        Assert.Equal("1", text.text);
        Scenes.Wait(1f);
        Assert.Equal("Fight", text.text);
        Scenes.Wait(0.7f);
        Assert.False(text.gameObject.activeSelf);
        Assert.True(hud.fireButton.gameObject.activeSelf);
        Assert.True(hud.botonAbajo.gameObject.activeSelf);

        // es_MX gives its own word, while a language not handled leaves the last number on screen.
        PlayerPrefs.SetString("Idioma", "es_MX");
        hud.StartCoroutine(hud.Fight());
        Scenes.Wait(3f);
        Assert.Equal("Batalla", text.text);
        PlayerPrefs.SetString("Idioma", "fr_FR");
        hud.StartCoroutine(hud.Fight());
        Scenes.Wait(3f);
        Assert.Equal("1", text.text);

        // Level 1 has no countdown: the text is empty and the fire button shows at once.
        Engine.Reset();
        hud = Scenes.Play(1);
        Assert.Equal("", GameObject.Find("Fight").GetComponent<Text>().text);
        Assert.True(hud.fireButton.gameObject.activeSelf);
    }

    [Fact]
    public void TheTutorialTalksOnItsTimersThenStartsTheCountdown()
    {
        // The tutorial helper is built by hand on level 1; its lines change on 2 s timers.
        Scenes.Play(1);
        var helper = Scenes.Add<Image>("Helper2").gameObject.AddComponent<Helper2>();
        helper.dialogo = Scenes.Add<Text>("Dialogo");
        helper.manita = Scenes.Add<Image>("Manita");
        helper.tuto = Scenes.Add<Image>("TutoPanel").gameObject;
        Engine.Step(Scenes.Frame);
        Scenes.Wait(2f);
        Assert.Equal("Ahora Veamos los Botones", helper.dialogo.text);
        Scenes.Wait(2f);
        Assert.Equal("Con este SUBES el angulo", helper.dialogo.text);
        // The countdown begins 24 s in, empty at 23.9 s and 3 at 24 s; the tutorial panel hides 4
        // s later, at 28 s.
        Scenes.Wait(19.9f);
        Assert.Equal("", GameObject.Find("Fight").GetComponent<Text>().text);
        Scenes.Wait(0.1f);
        Assert.Equal("3", GameObject.Find("Fight").GetComponent<Text>().text);
        Scenes.Wait(3.9f);
        Assert.True(helper.tuto.activeSelf);
        Scenes.Wait(0.1f);
        Assert.False(helper.tuto.activeSelf);
    }

    [Fact]
    public void TheAngleMovesADegreeAFrameWithinZeroAndNinetyOne()
    {
        var hud = Scenes.Play(2);
        var arrow = GameObject.Find("flecha").transform;
        // Ten frames from 1 give an angle of 11, while the arrow shows 10, one less than the
        // angle.
        Aim(hud, 10);
        Assert.Equal(11, hud.angulo);
        Assert.Equal(10f, arrow.rotation.eulerAngles.z);
        // With the button released, the angle holds.
        Scenes.Frames(3);
        Assert.Equal(11, hud.angulo);
        // The angle stops at 91, with the arrow at 90; lowering stops at 0, with the arrow at -1.
        Aim(hud, 100);
        Assert.Equal(91, hud.angulo);
        Assert.Equal(90f, arrow.rotation.eulerAngles.z);

        hud.bajarAngulo();
        Scenes.Frames(100);
        Assert.Equal(0, hud.angulo);
        Assert.Equal(-1f, arrow.rotation.eulerAngles.z);
    }

    [Fact]
    public void TheChargeGrowsToTwentyTwoAndTheHandleTurnsFromRedToGreen()
    {
        var hud = Scenes.Play(2);
        var handle = hud.forceBar.handleRect.GetComponent<Image>();
        // One frame gives force 0.3. The bar shows force/18, and the handle keeps red at 1 with
        // green at 2·force/18, 0.6/18 here.
        Charge(hud, 1);
        Assert.Equal(0.3f, hud.force, 4);
        Assert.Equal(0.3f / 18, hud.forceBar.size, 4);
        Assert.Equal(1f, handle.color.r);
        Assert.Equal(0.6f / 18, handle.color.g, 4);
        Scenes.Frames(3);
        Assert.Equal(0.3f, hud.force, 4);

        // This call starts again from zero: 29 frames give force 8.7, so green is 2·8.7/18 ≈ 0.97,
        // within the 4-place tolerance of 1.
        Charge(hud, 29);
        Assert.Equal(1f, handle.color.r);
        Assert.Equal(1f, handle.color.g, 4);
        // The force stops at 22, where green passes 1 and red drops below 0, so the channels leave
        // the 0 to 1 range.
        Charge(hud, 100);
        Assert.Equal(22f, hud.force);
        Assert.True(handle.color.r < 0f && handle.color.g > 1f);
    }

    [Fact]
    public void TheCameraFollowsTheShotWithinItsLimits()
    {
        Scenes.Play(2);
        var shot = GameObject.Find("proyectil(Clone)").transform;
        var camera = GameObject.Find("Main Camera").transform;
        // The camera takes the shot's x with y 2 and z -10, and x is clamped to the range -11 to
        // 12: -20 gives -11 and 30 gives 12.
        shot.position = new Vector3(5f, 8f, 0f);
        Scenes.Frames(1);
        Assert.Equal(new Vector3(5f, 2f, -10f), camera.position);
        shot.position = new Vector3(-20f, 1f, 0f);
        Scenes.Frames(1);
        Assert.Equal(new Vector3(-11f, 2f, -10f), camera.position);
        shot.position = new Vector3(30f, 1f, 0f);
        Scenes.Frames(1);
        Assert.Equal(new Vector3(12f, 2f, -10f), camera.position);

        // With no shot in the scene the camera stays where it is, and nothing throws.
        Object.Destroy(shot.gameObject);
        // Console output is captured to check that nothing is logged while no shot exists.
        var output = System.Console.Out;
        var console = new System.IO.StringWriter();
        System.Console.SetOut(console);
        Scenes.Frames(1);
        System.Console.SetOut(output);
        Assert.Equal("", console.ToString());
        Assert.Equal(new Vector3(12f, 2f, -10f), camera.position);
    }

    [Fact]
    public void ABulletBreaksABlockIntoPiecesWhereItStood()
    {
        // When a bullet hits a builder block, the block is removed and its pieces appear where it
        // stood.
        Scenes.Builder();
        var block = Scenes.Block<DragObject>("Block", new Vector3(5f, 3f, 0f));
        Engine.Step(Scenes.Frame);
        var bullet = new GameObject("bullet") { tag = "bullet" };
        block.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(bullet));
        Assert.Null(GameObject.Find("Block"));
        Assert.Equal(new Vector3(5f, 3f, 0f), GameObject.Find("pieces(Clone)").transform.position);

        // In the multiplayer scene the bullet goes too, and the pieces come by name through PhotonNetwork.
        var bloque = Scenes.Add<BloqueRed>("BloqueRed");
        bloque.transform.position = new Vector3(-3f, 2f, 0f);
        bloque.transform.localScale = new Vector3(2f, 1f, 1f);
        // The network block uses the same pieces prefab as the builder block.
        bloque.pieces = block.pieces;
        Engine.Step(Scenes.Frame);
        bloque.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(bullet));
        Assert.Null(GameObject.Find("BloqueRed"));
        Assert.Null(GameObject.Find("bullet"));
        var spawned = Object.FindObjectsOfType<BrokeBlock>().Last().transform;
        Assert.Equal(new Vector3(-3f, 2f, 0f), spawned.position);
        // The spawned pieces take the block's scale; the prefab keeps its own.
        Assert.Equal(new Vector3(2f, 1f, 1f), spawned.localScale);
        Assert.Equal(new Vector3(1f, 1f, 1f), block.pieces.transform.localScale);
    }

    [Fact]
    public void PiecesFadeAndAreGoneAfterASecondAndAHalf()
    {
        // Alpha reads 0.9 after ten frames, and the pieces object lasts until 1.5 s and is gone
        // one frame later.
        Object.Instantiate(Scenes.Pieces(), new Vector3(), Quaternion.identity);
        var piece = GameObject.Find("pieces(Clone)").transform.Cast<Transform>().First().GetComponent<SpriteRenderer>();
        Scenes.Frames(10);
        Assert.Equal(0.9f, piece.color.a, 4);
        Scenes.Wait(1.5f - 10 * Scenes.Frame);
        Assert.NotNull(GameObject.Find("pieces(Clone)"));
        Scenes.Frames(1);
        Assert.Null(GameObject.Find("pieces(Clone)"));
    }

    [Fact]
    public void NextLevelLoadsTheLevelAfterTheSavedOne()
    {
        // A saved level of 19 loads Level20, while 20 loads nothing.
        var control = Scenes.Add<GameplayControl>("GameplayController");
        PlayerPrefs.SetInt("level", 20);
        control.Nextlevel();
        Assert.Null(Application.loadedLevelName);
        PlayerPrefs.SetInt("level", 19);
        control.Nextlevel();
        Assert.Equal("Level20", Application.loadedLevelName);
    }
}
