// The engine's part, which Unity's scenes play in the game (scenes and art are not in the
// repository): builds the objects that each scene's scripts look up by name, with the components and
// inspector fields they read, and sends the mouse and trigger messages of a drag onto the grill.
// Shared by the example and the tests.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public const float Frame = 1f / 32f;

    public static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    public static void Frames(int count)
    {
        for (var i = 0; i < count; i++)
            Engine.Step(Frame);
    }

    /// <summary>Steps frames until that many seconds have passed.</summary>
    public static void Wait(float seconds)
    {
        Frames((int)System.Math.Ceiling(seconds / Frame));
    }

    /// <summary>The Customize menu, and the menu music that the main menu keeps across loads.</summary>
    public static Customize Customize()
    {
        Object.DontDestroyOnLoad(Add<AudioSource>("AudioBgMainMenu"));
        var customize = Add<Customize>("Customize");
        Art(customize);
        customize.ImageCat = Add<Image>("ImageCat");
        customize.TextureBlockSquare = Add<Image>("TextureBlockSquare");
        customize.TextureBlockRect = Add<Image>("TextureBlockRect");
        customize.King = Add<Image>("King");
        return customize;
    }

    /// <summary>The scene fortressBuilder2: camera, grill, start button, music, king image, tutorial.</summary>
    public static FortressBuildControl Builder()
    {
        var camera = Add<Camera>("Main Camera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);

        var grill = Add<Grill>("Grill");
        grill.gameObject.tag = "grill";
        grill.gameObject.AddComponent<SpriteRenderer>();
        grill.gameObject.AddComponent<Collider2D>().isTrigger = true;
        grill.btnStart = Add<Button>("StartButton");
        grill.btnStart.gameObject.SetActive(false);

        var control = Add<FortressBuildControl>("GameControl");
        Art(control);
        control.btnStart = grill.btnStart;
        control.musica = Add<AudioSource>("BuildMusic");
        control.player = Add<Image>("KingImage");
        control.Tuto = Add<Image>("Tutorial").gameObject;
        control.Tuto.SetActive(false);
        control.helper = Add<Image>("Helper").gameObject;
        return control;
    }

    /// <summary>A block as its prefab is set up: body, sprite, collider and the pieces it breaks into.</summary>
    public static T Block<T>(string name, Vector3 position) where T : DragObject, new()
    {
        var block = Add<T>(name);
        block.transform.position = position;
        block.rigid = block.gameObject.AddComponent<Rigidbody2D>();
        block.rigid.freezeRotation = true;
        block.render = block.gameObject.AddComponent<SpriteRenderer>();
        block.myCollider = block.gameObject.AddComponent<Collider2D>();
        block.gameObject.tag = "block";
        block.pieces = Pieces();
        return block;
    }

    /// <summary>The king, copied from its prefab as "Player(Clone)".</summary>
    public static Player King()
    {
        var prefab = Block<Player>("Player", new Vector3(-4f, 3f, 0f));
        prefab.gameObject.tag = "Player";
        Prefab(prefab.gameObject);
        return ((GameObject)Object.Instantiate(prefab.gameObject, prefab.transform.position, Quaternion.identity)).GetComponent<Player>();
    }

    /// <summary>Drags a piece onto the grill and releases the button over it.</summary>
    public static void Place(DragObject piece)
    {
        var grill = GameObject.Find("Grill");
        piece.gameObject.SendMessage("OnMouseDown");
        Input.mousePosition = grill.transform.position;
        Engine.Step(Frame);
        piece.gameObject.SendMessage("OnTriggerStay2D", grill.GetComponent<Collider2D>());
        Input.ReleaseMouseButton(0);
        grill.SendMessage("OnTriggerStay2D", piece.myCollider);
        piece.gameObject.SendMessage("OnMouseUp");
        Engine.Step(Frame);
    }

    /// <summary>A level scene (LevelN or Multiplayer) as the builder's kept grill enters it. The
    /// player's catapult stands right and fires left at the computer's.</summary>
    public static HUDRed Level(int level)
    {
        Add<Animator>("catapulta").transform.position = new Vector3(10f, 0f, 0f);
        Add<Animator>("catapulta (1)").transform.position = new Vector3(-10f, 0f, 0f);
        new GameObject("walls");
        Add<Text>("Fight");
        Add<Button>("SubirAngulo");
        Add<Button>("BajarAngulo");
        new GameObject("flecha");
        // The scene's own projectile, which the HUD moves over the other catapult after each shot.
        new GameObject("proyectil(Clone)");
        Add<Camara>("Main Camera").limitCam = 12f;

        var controller = new GameObject("GameplayController");
        controller.AddComponent<GameplayControl>().musica = Add<AudioSource>("LevelMusic");
        var hud = controller.AddComponent<HUDRed>();
        hud.level = level;
        hud.fireButton = Add<Button>("Disparar");
        hud.forceBar = Add<Scrollbar>("ForceBar");
        hud.forceBar.handleRect = Add<Image>("Handle").GetComponent<RectTransform>();
        hud.gameResults = new GameObject("Results");
        hud.gameResults.SetActive(false);
        hud.nextButton = Add<Button>("Next").gameObject;
        hud.txtGanador = Add<Text>("Ganador");
        // The computer's king stands on its fortress, its drag script off as the grill leaves it.
        hud.enemiy = Add<Player>("EnemyKing");
        hud.enemiy.enabled = false;

        var bullet = Add<BalaRed>("proyectil");
        bullet.gameObject.tag = "bullet";
        bullet.gameObject.AddComponent<Rigidbody2D>();
        Prefab(bullet.gameObject);
        hud.proyectil = bullet.gameObject;
        return hud;
    }

    /// <summary>Builds a fortress with the king on it and opens level N with the start button.</summary>
    public static HUDRed Play(int level)
    {
        PlayerPrefs.SetInt("currentLevel", level);
        var control = Builder();
        Engine.Step(Frame);
        Place(King());
        control.AcceptButton();
        var hud = Level(level);
        Engine.Step(Frame);
        return hud;
    }

    /// <summary>The prefab of a broken block's pieces.</summary>
    public static GameObject Pieces()
    {
        var pieces = Add<BrokeBlock>("pieces").gameObject;
        Add<SpriteRenderer>("piece").transform.parent = pieces.transform;
        Add<SpriteRenderer>("piece").transform.parent = pieces.transform;
        Prefab(pieces);
        return pieces;
    }

    /// <summary>A prefab is kept inactive, and outlives scene loads as an asset does.</summary>
    static void Prefab(GameObject prefab)
    {
        prefab.SetActive(false);
        Object.DontDestroyOnLoad(prefab);
    }

    /// <summary>Each Sprite field gets a blank placeholder named after it, where the inspector sets art.</summary>
    static void Art(MonoBehaviour script)
    {
        foreach (var field in script.GetType().GetFields())
            if (field.FieldType == typeof(Sprite))
                field.SetValue(script, new Sprite { name = field.Name });
    }
}
