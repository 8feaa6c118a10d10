/*
 * Checks the fortress builder scene against a simulated engine. Each test resets the static
 * engine, builds the scene through the Scenes helpers and steps one frame so the new components
 * run. It then drives them with Unity messages, mouse positions and button calls, and asserts on
 * parents, flags, colours, preferences and the loaded level. The four tests cover dropping pieces
 * on the grill, start-up from saved preferences, dragging and snapping a block, and the start
 * button's level choice.
 */
using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuilderTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so this reset runs before every test; without it,
    /// objects, preferences and loaded levels from one test would carry into the next.
    /// </summary>
    public BuilderTests()
    {
        Engine.Reset();
    }

    [Fact]
    public void TheGrillTakesDroppablePiecesAndTheKingShowsTheStartButton()
    {
        var control = Scenes.Builder();
        var grill = GameObject.Find("Grill").transform;
        var block = Scenes.Block<DragObject>("Block", new Vector3(5f, 0f, 0f));
        var blocked = Scenes.Block<DragObject>("Blocked", new Vector3(6f, 0f, 0f));
        // The new components get one frame to run before anything is placed, so their references
        // are set up.
        Engine.Step(Scenes.Frame);

        // A free block placed on the grill becomes the grill's child and stops being draggable,
        // but the start button stays hidden until a king is placed.
        Scenes.Place(block);
        Assert.Same(grill, block.transform.parent);
        Assert.False(block.enabled);
        Assert.False(control.btnStart.gameObject.activeSelf);

        // It touches the placed block, so it may not be dropped.
        blocked.gameObject.SendMessage("OnTriggerEnter2D", block.myCollider);
        // Because it still touches the placed block, the drop is refused: the piece stays
        // unparented and draggable.
        Scenes.Place(blocked);
        Assert.Null(blocked.transform.parent);
        Assert.True(blocked.enabled);

        // Only after the king is placed does the start button appear.
        var king = Scenes.King();
        Scenes.Place(king);
        Assert.Same(grill, king.transform.parent);
        Assert.False(king.enabled);
        Assert.True(control.btnStart.gameObject.activeSelf);
    }

    [Fact]
    public void TheBuilderOpensWithTheKingTheMusicAndOnLevelOneTheTutorial()
    {
        // Menu music kept across scene loads must be gone once the builder has run a frame, as the
        // first assert checks.
        Object.DontDestroyOnLoad(Scenes.Add<AudioSource>("AudioBgMainMenu"));
        // Character 3 selects king_3 for the player, the saved volume goes to the builder's music,
        // and level 1 turns the tutorial on.
        PlayerPrefs.SetInt("userCharacter", 3);
        PlayerPrefs.SetFloat("musicVol", 0.5f);
        PlayerPrefs.SetInt("currentLevel", 1);
        var control = Scenes.Builder();
        Engine.Step(Scenes.Frame);
        Assert.Null(GameObject.Find("AudioBgMainMenu"));
        Assert.Same(control.king_3, control.player.sprite);
        Assert.Equal(0.5f, control.musica.volume);
        Assert.True(control.Tuto.activeSelf);
        Assert.True(control.helper.transform.position.x < 0f);

        // After a level load the builder control is gone, while the grill and the build music are
        // still found, so both outlive the scene change.
        Application.LoadLevel("Level1");
        Assert.Null(GameObject.Find("GameControl"));
        Assert.NotNull(GameObject.Find("Grill"));
        Assert.NotNull(GameObject.Find("BuildMusic"));
    }

    [Fact]
    public void ADraggedBlockFollowsTheMouseAndSnapsBackOrTurnsSolidOverTheGrill()
    {
        Scenes.Builder();
        var block = Scenes.Block<DragObject>("Block", new Vector3(5f, 3f, 0f));
        Engine.Step(Scenes.Frame);
        // Pressing the block and moving the mouse to (2, 1) moves it there on the next frame;
        // while held it is kinematic and tinted.
        block.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3(2f, 1f, 0f);
        Engine.Step(Scenes.Frame);
        Assert.Equal(2f, block.transform.position.x);
        Assert.Equal(1f, block.transform.position.y);
        Assert.True(block.rigid.isKinematic);
        Assert.Equal(new Color(0.984f, 0.576f, 0.576f), block.render.material.color);
        // Released away from the grill, the block returns to where the drag began, (5, 3, 0).
        block.gameObject.SendMessage("OnMouseUp");
        Assert.Equal(new Vector3(5f, 3f, 0f), block.transform.position);

        // Over the grill, moved off one of two touching blocks while still on the other: not droppable.
        var grill = GameObject.Find("Grill").GetComponent<Collider2D>();
        var left = Scenes.Block<DragObject>("Left", new Vector3(-1f, 0f, 0f)).myCollider;
        var right = Scenes.Block<DragObject>("Right", new Vector3(1f, 0f, 0f)).myCollider;
        block.gameObject.SendMessage("OnMouseDown");
        Engine.Step(Scenes.Frame);
        // The block enters left and right and then leaves only left, so right is still in contact
        // when the mouse is released and the block snaps back.
        block.gameObject.SendMessage("OnTriggerEnter2D", left);
        block.gameObject.SendMessage("OnTriggerEnter2D", right);
        block.gameObject.SendMessage("OnTriggerExit2D", left);
        block.gameObject.SendMessage("OnTriggerStay2D", grill);
        block.gameObject.SendMessage("OnTriggerStay2D", right);
        block.gameObject.SendMessage("OnMouseUp");
        Assert.Equal(new Vector3(5f, 3f, 0f), block.transform.position);
        // Leaving right clears the last contact, so the next drag can drop.
        block.gameObject.SendMessage("OnTriggerExit2D", right);

        // With the mouse at the origin and the grill under the block, the frame step makes it
        // non-kinematic while its collider stays a trigger until release.
        block.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = new Vector3();
        block.gameObject.SendMessage("OnTriggerStay2D", grill);
        Engine.Step(Scenes.Frame);
        Assert.False(block.rigid.isKinematic);
        Assert.True(block.myCollider.isTrigger);
        // Released over the grill, the block stays at x 0, its collider becomes solid and it may
        // rotate freely.
        block.gameObject.SendMessage("OnMouseUp");
        Assert.Equal(0f, block.transform.position.x);
        Assert.False(block.myCollider.isTrigger);
        Assert.False(block.rigid.freezeRotation);
        // A dropped block ignores later presses and does not start dragging again.
        block.gameObject.SendMessage("OnMouseDown");
        Assert.False(block.dragging);
    }

    [Fact]
    public void TheStartButtonLoadsTheChosenLevel()
    {
        var control = Scenes.Builder();
        PlayerPrefs.SetInt("currentLevel", 22);
        // Level 22 loads nothing, while level 21 loads the multiplayer scene.
        control.AcceptButton();
        Assert.Null(Application.loadedLevelName);
        PlayerPrefs.SetInt("currentLevel", 21);
        control.AcceptButton();
        Assert.Equal("Multiplayer", Application.loadedLevelName);

        // A second builder, stepped once, loads Level7 for level 7, and afterwards the build music
        // object has no AudioSource.
        control = Scenes.Builder();
        Engine.Step(Scenes.Frame);
        PlayerPrefs.SetInt("currentLevel", 7);
        control.AcceptButton();
        Assert.Equal("Level7", Application.loadedLevelName);
        Assert.Null(GameObject.Find("BuildMusic").GetComponent<AudioSource>());
    }
}
