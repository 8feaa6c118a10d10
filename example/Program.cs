// Starts the game without Unity: the stand-in in stubs/ is the engine, and Scenes.cs builds each scene
// as Unity would load it. One short session runs through the game's scripts, a line a step.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

Engine.Reset();
var customize = Scenes.Customize();
Engine.Step(Scenes.Frame);
customize.NextCharacter();
customize.NextCharacter();
Console.WriteLine("Customize: king " + PlayerPrefs.GetInt("userCharacter") + " chosen, shown as " + customize.King.sprite.name);

var button = Scenes.Add<LvlButton>("Lvl2");
button.lvl = 2;
button.ClickLoadLevel();
Console.WriteLine("Level " + PlayerPrefs.GetInt("currentLevel") + " picked: scene " + Application.loadedLevelName);
if (Application.loadedLevelName != "fortressBuilder2")
    return;

var control = Scenes.Builder();
var block = Scenes.Block<DragObject>("Block", new Vector3(4f, 2f, 0f));
Engine.Step(Scenes.Frame);
Console.WriteLine("Builder: the king image shows " + control.player.sprite.name);
Scenes.Place(block);
Scenes.Place(Scenes.King());
Console.WriteLine("Block and king dragged onto the grill: start button shown " + control.btnStart.gameObject.activeSelf);
control.AcceptButton();
Console.WriteLine("Start: scene " + Application.loadedLevelName);
if (Application.loadedLevelName != "Level2")
    return;

var hud = Scenes.Level(2);
Scenes.Wait(4f);
Console.WriteLine("Countdown over: fire button shown " + hud.fireButton.gameObject.activeSelf);
hud.subirAngulo();
Scenes.Frames(44);
hud.Soltar();
Console.WriteLine("Aimed: angle " + hud.angulo);
hud.Lanzar();
Scenes.Frames(40);
hud.Soltar();
Console.WriteLine("Charged: force " + hud.force.ToString("0.0"));
hud.Disparo();
Scenes.Wait(0.3f);
Scenes.Frames(1);
var shot = Object.FindObjectsOfType<BalaRed>()[^1].proyectil;
Console.WriteLine("Fired: the projectile flies at (" + shot.velocity.x.ToString("0.00") + ", " + shot.velocity.y.ToString("0.00") + ")");

// As the physics would: the shot lands on the computer's king.
shot.transform.position = hud.enemiy.transform.position;
hud.enemiy.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(shot.gameObject));
Engine.Step(Scenes.Frame);
Console.WriteLine("Hit: " + hud.txtGanador.text + ", level saved " + PlayerPrefs.GetInt("level"));
GameObject.Find("GameplayController").GetComponent<GameplayControl>().Nextlevel();
Console.WriteLine("Next level: scene " + Application.loadedLevelName);
