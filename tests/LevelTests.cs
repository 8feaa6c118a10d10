using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
    public LevelTests()
    {
        Engine.Reset();
    }

    static void Aim(HUD hud, int frames)
    {
        hud.subirAngulo();
        Scenes.Frames(frames);
        hud.Soltar();
    }

    static void Charge(HUD hud, int frames)
    {
        hud.Lanzar();
        Scenes.Frames(frames);
        hud.Soltar();
    }

    /// <summary>The newest shot, once its BalaRed has started.</summary>
    static Rigidbody2D Shot()
    {
        return Object.FindObjectsOfType<BalaRed>().Last().proyectil;
    }

    [Fact]
    public void FireLaunchesAShotWithTheAimAndTheChargeThenWaitsForTheComputer()
    {
        var hud = Scenes.Play(2);
        var animator = GameObject.Find("catapulta").GetComponent<Animator>();
        Aim(hud, 29);
        Charge(hud, 10);
        var force = hud.force;

        hud.Disparo();
        Assert.True(animator.GetBool("shoot"));
        Scenes.Wait(0.3f);
        Scenes.Frames(1);
        var shot = Shot();
        Assert.Equal(10f, shot.position.x);
        Assert.Equal(5f, shot.position.y);
        Assert.Equal(-Mathf.Cos(30 * Mathf.Deg2Rad) * force, shot.velocity.x, 4);
        Assert.Equal(Mathf.Sin(30 * Mathf.Deg2Rad) * force, shot.velocity.y, 4);
        Assert.Equal(0f, hud.force);
        Assert.Equal(0f, hud.forceBar.size);
        Assert.False(hud.fireButton.gameObject.activeSelf);

        hud.Disparo();
        Assert.False(animator.GetBool("shoot"));
        Scenes.Wait(16f);
        Assert.True(hud.fireButton.gameObject.activeSelf);

        // Player 1 fires right.
        hud.playerWhoIsIt = 1;
        Charge(hud, 10);
        hud.Disparo();
        Assert.True(animator.GetBool("shoot"));
        Scenes.Wait(0.3f);
        Scenes.Frames(1);
        Assert.True(Shot().velocity.x > 0f);
    }

    [Fact]
    public void ABulletOnAKingEndsTheFight()
    {
        var hud = Scenes.Play(2);
        hud.enemiy.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("bullet") { tag = "bullet" }));
        Scenes.Frames(1);
        Assert.Equal("YOU WIN", hud.txtGanador.text);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
        Assert.True(hud.gameResults.activeSelf);

        Engine.Reset();
        hud = Scenes.Play(3);
        GameObject.Find("Player(Clone)").SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("bullet") { tag = "bullet" }));
        Scenes.Frames(1);
        Assert.Equal("YOU LOSE", hud.txtGanador.text);
        Assert.False(hud.nextButton.activeSelf);
        Assert.True(hud.gameResults.activeSelf);
    }
}
