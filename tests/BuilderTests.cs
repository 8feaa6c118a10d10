using UnityEngine;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BuilderTests
{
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
        Engine.Step(Scenes.Frame);

        Scenes.Place(block);
        Assert.Same(grill, block.transform.parent);
        Assert.False(block.enabled);
        Assert.False(control.btnStart.gameObject.activeSelf);

        // It touches the placed block, so it may not be dropped.
        blocked.gameObject.SendMessage("OnTriggerEnter2D", block.myCollider);
        Scenes.Place(blocked);
        Assert.Null(blocked.transform.parent);
        Assert.True(blocked.enabled);

        var king = Scenes.King();
        Scenes.Place(king);
        Assert.Same(grill, king.transform.parent);
        Assert.False(king.enabled);
        Assert.True(control.btnStart.gameObject.activeSelf);
    }
}
