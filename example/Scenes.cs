// The host's part: each scene of the game built in code, as the editor's scenes would hold it, with blank
// placeholders for the art (empty Sprites and Materials) and the fields set as in the inspector.
using System;
using Stubs;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Each scene is a static builder that Register files with Host under a name, and Program calls
/// Register before Host.Load("Menu"). All builders share the canvas field, so each one calls
/// NewCanvas before Infinite or Stack read that field.
/// </summary>
public static class Scenes
{
    /// <summary>The layer of the walls, that PlayerController.StopMovement holds.</summary>
    const int StopMovement = 6;

    /// <summary>
    /// The Canvas of the scene being built, replaced by each NewCanvas call. DragAndDrop moves a
    /// dragged card under it and divides the pointer delta by its scaleFactor.
    /// </summary>
    static Canvas canvas;

    public static void Register()
    {
        // These names must match the strings handed to the scripts below: UIManager's Intro,
        // SelectLevel, Crédits and Menu, CinéTime's NextLevel, textExit's NextScene and each
        // MenuScene's Menu. The credits scene is registered as "Credits", not "Crédits".
        Host.Register("Menu", Menu);
        Host.Register("Intro", Intro);
        Host.Register("SelectLevel", SelectLevel);
        Host.Register("Credits", Credits);
        Host.Register("SampleScene", SampleScene);
    }

    static void Menu()
    {
        Transform c = NewCanvas();
        UIManager ui = UI("UIManager", c).AddComponent<UIManager>();
        (ui.Intro, ui.SelectLevel, ui.Crédits, ui.Menu) = ("Intro", "SelectLevel", "Credits", "Menu");
        ui.FRButton = Button("DrapeauFR", c, 800, 450, ui.MakeEN);
        ui.ENButton = Button("DrapeauEN", c, 800, 450, ui.MakeFR);
        // The labels match MenuButtons' calls by index: play, credits, quit.
        ui.FrenchButtons = MenuButtons("BoutonsFR", c, ui, "Jouer", "Crédits", "Quitter");
        ui.EnglishButtons = MenuButtons("BoutonsEN", c, ui, "Play", "Credits", "Quit");
        ui.FrenchHommage = Label("Hommage", c, "Merci d'avoir joué", 0, -400).gameObject;
        ui.EnglishTribute = Label("Tribute", c, "Thanks for playing", 0, -400).gameObject;
        Button("Accueil", c, -800, 450, ui.MenuButton);
        OnButton<playButton>("JouerDirect", c, 0, -250, s => s.PlayGame);

        // The options panel is filled while it is active and hidden only after all its children
        // exist. The Options button below shows it again.
        GameObject panel = UI("PanneauOptions", c);
        MenuPanelAnimation anim = panel.AddComponent<MenuPanelAnimation>();
        Transform visuel = (anim.Visuel = UI("Visuel", panel.transform)).transform;
        Button("Fermer", visuel, 0, -200, anim.Disable);
        GameObject music = UI("Musique", visuel);
        music.AddComponent<AudioSource>();
        // The sliders under Visuel sit at y 100 (VolumeMusique), 0 (SonsFX) and -100
        // (SonsMusique). The Volume shares the Musique object with the AudioSource added just
        // above.
        Slider("VolumeMusique", visuel, 100, music.AddComponent<Volume>().setVolume);
        MixLevels mix = UI("Mixage", visuel).AddComponent<MixLevels>();
        mix.masterMixer = new AudioMixer();
        Slider("SonsFX", visuel, 0, mix.SetSfxLvl);
        Slider("SonsMusique", visuel, -100, mix.SetMusicLvl);
        panel.SetActive(false);

        // This onClick gets two listeners, in this order: the lambda that shows the panel, added
        // by Button, then FadeButton.FadeOnButton. UnityEvent calls them in the order they were
        // added.
        GameObject options = Button("Options", c, -800, -400, () => panel.SetActive(true));
        // The Image gets a Material of its own. The FadeButton set up below runs the material
        // float _Reveal from Min 0 to Max 1.
        options.GetComponent<Image>().material = new Material();
        FadeButton fade = options.AddComponent<FadeButton>();
        fade.ImageOrRenderer = true;
        fade.AnimationsFadeButton = new[] { new AnimationParams { Property = "_Reveal", Min = 0, Max = 1 } };
        options.GetComponent<Button>().onClick.AddListener(fade.FadeOnButton);
    }

    /// <summary>
    /// Needs at least three labels, matched by index to play, credits and quit: fewer throw
    /// IndexOutOfRangeException, and extra ones are ignored. The buttons step down by 100, so y is
    /// 100, 0 and -100 for i = 0, 1 and 2.
    /// </summary>
    static GameObject MenuButtons(string name, Transform c, UIManager ui, params string[] labels)
    {
        GameObject group = UI(name, c);
        UnityAction[] calls = { ui.PlayButton, ui.CreditsButton, ui.QuitButton };
        for (int i = 0; i < calls.Length; i++) Button(labels[i], group.transform, 0, 100 - 100 * i, calls[i]);
        return group;
    }

    static void Intro()
    {
        Transform c = NewCanvas();
        // The cinematic goes on to SampleScene, with Time 3. Its Fade is an inactive, fully
        // transparent black Image that FadeStartMenu turns opaque in 1.5 s.
        CinéTime cine = UI("Cinematique", c).AddComponent<CinéTime>();
        (cine.NextLevel, cine.Time) = ("SampleScene", 3);
        cine.Fade = Fade("Fade", c);
        cine.Fade.AddComponent<FadeStartMenu>();
        Visuals("PanneauMouvement", c, true);
    }

    static void SelectLevel()
    {
        Transform c = NewCanvas();
        SelectLevel select = UI("SelectLevel", c).AddComponent<SelectLevel>();
        select.NiveauxContainers = UI("Niveaux", c);
        // OnButton returns the MenuScene it added, so Menu is set on the same line. This level
        // button opens SampleScene, while the Credits scene's Retour opens Menu.
        OnButton<MenuScene>("SampleScene", select.NiveauxContainers.transform, 0, 0, s => s.MenuButton).Menu = "SampleScene";
        OnButton<inGameMenu>("Retour", c, -800, 450, s => s.getBack);
    }

    static void Credits()
    {
        Transform c = NewCanvas();
        OnButton<MenuScene>("Retour", c, -800, 450, s => s.MenuButton).Menu = "Menu";
        OnButton<UrlOpener>("Lien", c, 0, 0, s => s.Open).Url = "https://example.com/credits";
        OnButton<creditsButton>("Crédits", c, 0, -100, s => s.loadCredits);
        OnButton<leaveButton>("Quitter", c, 0, -200, s => s.leaveGame);
    }

    /// <summary>
    /// One corridor from the player (0,0) to the door (6,0): a key at (1,0), a breakable wall at
    /// (3,0), a bed above (4,0), and a soldier at (5,3) who looks down the column x = 5 every other
    /// second. The door asks for two items: the key and the wood.
    /// </summary>
    static void SampleScene()
    {
        Transform c = NewCanvas();
        // The three walls close the player's start (0,0) on the left, top and bottom, which leaves
        // only the right side open, toward the door at (6,0).
        foreach (var (x, y) in new[] { (-1, 0), (0, 1), (0, -1) }) Thing("Mur", x, y, "Untagged", StopMovement, 1);
        // The breakable wall is solid like the plain walls and goes into the timeline's
        // DesactivableObject below. The bed stands at (4,1), is tagged Bois, and joins the key in
        // the player's InteractibleObject.
        GameObject wall = Thing("MurCassable", 3, 0, "Mur Cassable", StopMovement, 1);
        GameObject bed = Thing("Lit", 4, 1, "Bois", StopMovement, 1);
        GameObject key = Thing("Clef", 1, 0, "Clef", 0, 0.3f);
        Thing("Porte", 6, 0, "Porte", 0, 0.3f);

        ActionInTimeline line = new GameObject("TimeLine").AddComponent<ActionInTimeline>();
        // The band sits at x 125 and slot i at local x = i * 100, so slot 0 is at canvas x 125 and
        // slot 7 at 825. SlotFin, at local 800, takes the place of a ninth slot.
        line.SlotBakcground = UI("Bande", c, 125, 0);
        for (int i = 0; i < 8; i++)
        {
            GameObject slot = UI("Case" + i, line.SlotBakcground.transform, i * 100, 0);
            slot.tag = "Slot";
            ItemSlot drop = UI("Slot" + i, slot.transform).AddComponent<ItemSlot>();
            (drop.SlotPosNum, drop.ActionInTimeline) = (i, line);
            // Each slot holds an ItemSlot that knows its index and timeline, and an
            // AdditionnalMovement whose plus and minus buttons sit 60 above the slot, with a count
            // label that starts at "1".
            AdditionnalMovement repeat = slot.AddComponent<AdditionnalMovement>();
            Transform group = (repeat.ButtonChangeValue = UI("Repeat" + i, slot.transform, 0, 60)).transform;
            repeat.Plus = Button("Plus" + i, group, 30, 0, repeat.RepeatPlus);
            repeat.Moins = Button("Moins" + i, group, -30, 0, repeat.RepeatMoins);
            repeat.NbRepeat = Label("Nb" + i, group, "1", 0, 0);
        }
        line.SlotFin = UI("SlotFin", line.SlotBakcground.transform, 800, 0);
        line.PlayBut = Button("Play", c, 0, -450, line.PlayTimeLine);
        line.StopBut = Button("Stop", c, 0, -450);
        line.ReloadPos = Button("Reload", c, 100, -450, line.ReloadTimeLine);

        // moves and orders pair by index: Gauche 1x, Droite x1, Haut y1, Bas 1y. Their infinite
        // buttons sit at x -700, -600, -500 and -400, with Attendre at -300 and an empty order.
        string[] moves = { "Gauche", "Droite", "Haut", "Bas" }, orders = { "1x", "x1", "y1", "1y" };
        for (int i = 0; i < moves.Length; i++) Infinite(moves[i], c, -700 + 100 * i, Card(moves[i] + "Carte", "Movement", orders[i]));
        Infinite("Attendre", c, -300, Card("AttendreCarte", "Wait", ""));
        // The limited stacks continue the row at x -200, -100 and 0, with one Pioche card, one
        // Bois card and two Carton cards.
        Stack("Pioches", "Pioche", 1, -200, c);
        Stack("PileBois", "Bois", 1, -100, c);
        Stack("Cartons", "Carton", 2, 0, c);

        GameObject player = Thing("Joueur", 0, 0, "Player", 0, 0.8f);
        player.AddComponent<Rigidbody2D>();
        Thing("Collider", 0, 0, "Untagged", 0, 1.6f).transform.SetParent(player.transform, false);
        PlayerController pc = player.AddComponent<PlayerController>();
        (pc.NameLevel, pc.ConditionPorte, pc.StopMovement) = ("SampleScene", 2, 1 << StopMovement);
        pc.movePoint = Child("PointJoueur", player, 0, 0).transform;
        pc.anim = player.AddComponent<Animator>();
        pc.breakWall = Host.Prefab("Explosion").AddComponent<ParticleSystem>();
        pc.Inventaire = UI("Inventaire", c, 700, -400);
        pc.InventaireCounter = Label("Compteur", pc.Inventaire.transform, "", 40, 0).gameObject;
        pc.ClefPrefab = Host.Prefab("IconeClef", typeof(RectTransform), typeof(Image));
        pc.BoisPrefab = Host.Prefab("IconeBois", typeof(RectTransform), typeof(Image));
        pc.LitCassé = Host.Prefab("LitCassé");
        pc.InteractibleObject.AddRange(new[] { key, bed });

        GameObject soldier = new GameObject("Soldat");
        soldier.transform.position = new Vector3(5, 3);
        SoldatController sc = soldier.AddComponent<SoldatController>();
        sc.soldat = true;
        sc.anim = soldier.AddComponent<Animator>();
        sc.movePoint = Child("PointSoldat", soldier, 0, 0).transform;
        // Vision sits 0.45 below the soldier, and its 0.8 by 3 box is offset 1.5 further down.
        // With the soldier at (5,3), the box covers x 4.6 to 5.4 and y -0.45 to 2.55, which takes
        // in the corridor cell (5,0).
        sc.blockFov = Child("Vision", soldier, 0, -0.45f);
        BoxCollider2D view = sc.blockFov.AddComponent<BoxCollider2D>();
        (view.isTrigger, view.offset, view.size) = (true, new Vector2(0, -1.5f), new Vector2(0.8f, 3));
        SoldatOrdeMovement patrol = soldier.AddComponent<SoldatOrdeMovement>();
        patrol.Player = pc;
        // The patrol alternates the orders of the Bas and Haut cards, 1y then y1, one a second in
        // SoldatOrdeMovement.Patrol.
        patrol.Ordre.AddRange(new[] { Order("1y"), Order("y1") });
        // Button already gave Play the listener line.PlayTimeLine. The patrol is added after it,
        // so one click starts both.
        line.PlayBut.GetComponent<Button>().onClick.AddListener(patrol.PlayTimeLine);
        line.Player = pc;
        line.Movable.AddRange(new[] { player, soldier });
        line.DesactivableObject.Add(wall);

        GameObject letter = UI("Lettre", c, -825, 415);
        LettreBouton lb = letter.AddComponent<LettreBouton>();
        lb.rect = (RectTransform)letter.transform;
        lb.lettreAnimator = letter.AddComponent<Animator>();
        lb.paperSound = letter.AddComponent<AudioSource>();
        // Entry turns each parameterless LettreBouton call into a trigger listener, so the pointer
        // entering and leaving the letter calls PointerEnter and PointerExit.
        EventTrigger hover = letter.AddComponent<EventTrigger>();
        hover.triggers.Add(Entry(EventTriggerType.PointerEnter, lb.PointerEnter));
        hover.triggers.Add(Entry(EventTriggerType.PointerExit, lb.PointerExit));
        // One object becomes lb.text, the OrdreMission given to the player and to the hand, and
        // the parent of the letter's text and of textExit.
        GameObject ordre = lb.text = UI("OrdreMission", letter.transform);
        TextLettreFREN texts = UI("TexteLettre", ordre.transform, 0, 0, typeof(Text)).AddComponent<TextLettreFREN>();
        texts.TexteIntroLevelFR = "Mission : prends la clef et du bois, puis sors par la porte sans te faire voir.";
        texts.TexteFinLevelFR = "Mission accomplie !";
        texts.TexteIntroLevelEN = "Mission: take the key and some wood, then leave by the door unseen.";
        texts.TexteEndLevelEN = "Mission complete!";
        textExit exit = ordre.AddComponent<textExit>();
        (exit.NextScene, exit.Player, exit.TexteLettre, exit.rectOther) = ("SelectLevel", player, texts, lb.rect);
        exit.FadeScene = Fade("FadeScene", c);
        exit.FadeScene.AddComponent<FadeScene>().FadeCiblé = new Material();
        (pc.LettreBouton, pc.OrdreMission, pc.FinalText, pc.TimeLine, pc.Fade) = (letter, ordre, texts.gameObject, line, exit.FadeScene);

        GameObject hand = UI("Main", c, -300, -300);
        // The hand starts fully transparent at (-300,-300), its own spot and MainStartPosition.
        // MainStopPosition (125,0) is where the band, and so slot 0, sits.
        DragandDropInstruction show = hand.AddComponent<DragandDropInstruction>();
        (show.OrdreMission, show.Main, show.Child) = (ordre, hand.AddComponent<Image>(), UI("CarteMain", hand.transform));
        show.Child.SetActive(false);
        (show.AlphaStart, show.AlphaEnd, show.Main.color) = (new Color(1, 1, 1, 1), new Color(1, 1, 1, 0), new Color(1, 1, 1, 0));
        (show.MainOuverte, show.MainFermer) = (Art("MainOuverte"), Art("MainFermee"));
        (show.MainStartPosition, show.MainStopPosition) = (new Vector3(-300, -300), new Vector3(125, 0));
        Visuals("FondInventaire", c, false);
        OnButton<inGameMenu>("Menu", c, 800, 450, s => s.getBack);
    }

    /// <summary>
    /// Makes a root UI object with a Canvas and stores that Canvas in the static field, which later
    /// helpers read.
    /// </summary>
    static Transform NewCanvas()
    {
        GameObject g = UI("Canvas", null);
        canvas = g.AddComponent<Canvas>();
        return g.transform;
    }

    /// <summary>
    /// The extra component types are added in the order given. SetParent with false keeps the local
    /// values, so x and y are relative to the parent, or are world values when parent is null.
    /// </summary>
    static GameObject UI(string name, Transform parent, float x = 0, float y = 0, params Type[] types)
    {
        var g = new GameObject(name, typeof(RectTransform));
        foreach (Type t in types) g.AddComponent(t);
        g.transform.SetParent(parent, false);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// Adds an Image, then a Button, then the listeners in the order given. Stop passes no calls,
    /// so it gets no listener here.
    /// </summary>
    static GameObject Button(string name, Transform parent, float x, float y, params UnityAction[] calls)
    {
        GameObject g = UI(name, parent, x, y, typeof(Image));
        Button b = g.AddComponent<Button>();
        foreach (UnityAction call in calls) b.onClick.AddListener(call);
        return g;
    }

    /// <summary>
    /// The component is added before the listener is made, so call receives that very instance (s
    /// =&gt; s.getBack binds to this inGameMenu). The component is returned so the caller can set
    /// its fields.
    /// </summary>
    static T OnButton<T>(string name, Transform parent, float x, float y, Func<T, UnityAction> call) where T : Component
    {
        GameObject g = Button(name, parent, x, y);
        T script = g.AddComponent<T>();
        g.GetComponent<Button>().onClick.AddListener(call(script));
        return script;
    }

    static Text Label(string name, Transform parent, string text, float x, float y)
    {
        Text t = UI(name, parent, x, y).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// No starting value is set. The listener runs on each value the slider is given later.
    /// </summary>
    static void Slider(string name, Transform parent, float y, UnityAction<float> call) =>
        UI(name, parent, 0, y).AddComponent<Slider>().onValueChanged.AddListener(call);

    /// <summary>
    /// The Image is black with alpha 0, and the object starts inactive. FadeStartMenu and FadeScene
    /// tween only the alpha up to 1, so the black stays.
    /// </summary>
    static GameObject Fade(string name, Transform parent)
    {
        GameObject g = UI(name, parent, 0, 0, typeof(Image));
        g.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        g.SetActive(false);
        return g;
    }

    static void Visuals(string name, Transform parent, bool intro)
    {
        // Placed at (700, -400), the same canvas spot as the level's Inventaire.
        ManagerVisualFREN v = UI(name, parent, 700, -400).AddComponent<ManagerVisualFREN>();
        (v.FondInventaire, v.Intro) = (v.gameObject.AddComponent<Image>(), intro);
        (v.MouvementFR, v.MovementEN, v.FullFondFR, v.FullFondEN) = (Art("MouvementFR"), Art("MovementEN"), Art("FullFondFR"), Art("FullFondEN"));
    }

    static Sprite Art(string name) => new Sprite { name = name };

    /// <summary>
    /// One string fills the asset's name, Name and MovementOrdre. "" is used for the Wait card and
    /// for every stack card.
    /// </summary>
    static ItemPrefabScript Order(string order)
    {
        ItemPrefabScript item = ScriptableObject.CreateInstance<ItemPrefabScript>();
        (item.name, item.Name, item.MovementOrdre) = (order, order, order);
        return item;
    }

    static GameObject Card(string name, string tag, string order)
    {
        // The card comes from Host.Prefab with the RectTransform and CanvasGroup that
        // DragAndDrop.Awake reads. It gets no ParentButton or canvas here; only the
        // InfinitMoveAction that receives it is given the canvas.
        GameObject g = Host.Prefab(name, typeof(RectTransform), typeof(Image), typeof(CanvasGroup));
        g.tag = tag;
        g.AddComponent<DragAndDrop>().ItemObject = Order(order);
        return g;
    }

    static void Infinite(string name, Transform c, float x, GameObject card)
    {
        InfinitMoveAction button = UI(name, c, x, -300).AddComponent<InfinitMoveAction>();
        (button.Canvas, button.PrefabMoveAction) = (canvas, card);
    }

    /// <summary>A limited stack: its cards go back to it, and ItemRestant shows how many are left.</summary>
    static void Stack(string name, string tag, int count, float x, Transform c)
    {
        // The count cards lie on one spot at the pile's origin, each with ParentButton = pile, so
        // DragAndDrop.OnEndDrag returns a card that no slot took. The ItemRestant label sits 50
        // lower, at y -350.
        GameObject pile = UI(name, c, x, -300);
        for (int i = 0; i < count; i++)
        {
            GameObject card = UI(tag + "Carte", pile.transform, 0, 0, typeof(Image), typeof(CanvasGroup));
            card.tag = tag;
            DragAndDrop drag = card.AddComponent<DragAndDrop>();
            (drag.ItemObject, drag.ParentButton, drag.canvas) = (Order(""), pile, canvas);
        }
        Label(name + "Restant", c, "", x, -350).gameObject.AddComponent<ItemRestant>().ReferenceParent = pile;
    }

    static GameObject Thing(string name, float x, float y, string tag, int layer, float size)
    {
        // Places the object at world (x, y) with a square box of side size. The box is solid only
        // on the StopMovement layer and a trigger otherwise: Mur (layer 6) blocks, while Clef
        // (layer 0) is a trigger.
        var g = new GameObject(name) { tag = tag, layer = layer };
        g.transform.position = new Vector3(x, y);
        BoxCollider2D box = g.AddComponent<BoxCollider2D>();
        (box.size, box.isTrigger) = (new Vector2(size, size), layer != StopMovement);
        return g;
    }

    static GameObject Child(string name, GameObject parent, float x, float y)
    {
        var g = new GameObject(name);
        g.transform.SetParent(parent.transform, false);
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    static EventTrigger.Entry Entry(EventTriggerType id, UnityAction call)
    {
        var e = new EventTrigger.Entry { eventID = id };
        // The listener drops the BaseEventData and calls the parameterless action.
        e.callback.AddListener(_ => call());
        return e;
    }
}
