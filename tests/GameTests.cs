using System;
using System.IO;
using Stubs;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One test for each thing the game does, then the rules that those rest on: each loads the
/// example's scene and plays it through the example's commands. The engine stand-in is static, so
/// the tests of this one class run one at a time.
/// </summary>
public class GameTests
{
    /// <summary>
    /// The letter's text while "Langage" reads 0, as after Start, which clears the prefs.
    /// </summary>
    const string IntroFR = "Mission : prends la clef et du bois, puis sors par la porte sans te faire voir.";

    static void Start(string scene)
    {
        // The prefs are static, so without this the language chosen by an earlier test would carry
        // over.
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Host.Load(scene);
    }

    static void Play(params string[] lines)
    {
        // Program.Do gives false when a command cannot be carried out; passing the line as the
        // message names the failed command.
        foreach (string line in lines) Assert.True(Program.Do(line), line);
    }

    static GameObject Find(string name) => GameObject.Find(name);

    static string Scene => SceneManager.GetActiveScene().name;

    static string TextOf(string name) => Find(name).GetComponent<Text>().text;

    static void At(string name, float x, float y)
    {
        Vector3 p = Find(name).transform.position;
        // Rounded to two places because players moved in 1/64 s steps land a little off whole
        // numbers.
        Assert.Equal((x, y), (MathF.Round(p.x, 2), MathF.Round(p.y, 2)));
    }

    /// <summary>Drops each card ("Droite*2": with 2 repeats) into the next slot, then plays.</summary>
    static void PlayCards(params string[] cards)
    {
        Start("SampleScene");
        Play("wait 0.1");
        for (int i = 0; i < cards.Length; i++)
        {
            string[] card = cards[i].Split('*');
            Play($"drag {card[0]} Slot{i}");
            // A dropped card already counts once, so "Droite*2" clicks Plus a single time.
            for (int n = 1; n < (card.Length > 1 ? int.Parse(card[1]) : 1); n++) Play($"click Plus{i}");
        }
        Play("click Play");
    }

    static readonly string[] ToTheBed = { "Droite*2", "Pioches", "Droite*2", "PileBois" };

    [Fact]
    public void LanguageSwitch()
    {
        Start("Menu");
        Play("click DrapeauFR");
        Assert.Equal(1, PlayerPrefs.GetInt("Langage"));
        Assert.NotNull(Find("DrapeauEN"));
        Assert.NotNull(Find("Tribute"));
        Assert.NotNull(Find("Play"));
        Assert.Null(Find("Jouer"));
        Host.Load("Intro");
        Play("wait 0.1");
        Assert.Equal("MovementEN", Find("PanneauMouvement").GetComponent<Image>().sprite.name);
        Host.Load("SampleScene");
        Play("wait 1.1");
        Assert.Equal("Mission: take the key and some wood, then leave by the door unseen.", TextOf("TexteLettre"));
        Assert.Equal("FullFondEN", Find("FondInventaire").GetComponent<Image>().sprite.name);
        Play("click Menu", "click DrapeauEN");
        Assert.Equal(0, PlayerPrefs.GetInt("Langage"));
        Assert.NotNull(Find("Jouer"));
    }

    [Fact]
    public void MenuButtonsWaitThenLoadAndOnlyTheFirstPlayShowsTheIntro()
    {
        Start("Menu");
        // The load comes between 1.2 s and 1.3 s after the click; the checks on either side pin
        // that window.
        Play("click Jouer", "wait 1.2");
        Assert.Equal("Menu", Scene);
        Play("wait 0.1");
        Assert.Equal("Intro", Scene);
        Host.Load("Menu");
        // A second Jouer skips the intro and goes to level select.
        Play("click Jouer", "wait 1.3");
        Assert.Equal("SelectLevel", Scene);
        Host.Load("Menu");
        Play("click Crédits", "wait 1.3");
        Assert.Equal("Credits", Scene);
        Play("click Retour", "wait 1.3");
        Assert.Equal("Menu", Scene);
        GameObject before = Find("Accueil");
        Play("click Accueil", "wait 1.3");
        // A destroyed object reads false, so this shows the Menu was loaded anew rather than kept.
        Assert.False(before);
        Play("click Quitter", "wait 1.2");
        // Quitting waits the same 1.2 to 1.3 s as the loads.
        Assert.False(Host.Quit);
        Play("wait 0.1");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void InstantButtons()
    {
        Start("Menu");
        Play("click JouerDirect");
        Assert.Equal("SampleScene", Scene);
        Play("click Menu");
        Assert.Equal("Menu", Scene);
        Host.Load("Credits");
        // OpenURL prints the link; the console is restored in finally so that later tests still
        // write to it.
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try { Play("click Lien"); }
        finally { Console.SetOut(console); }
        Assert.Contains("https://example.com/credits", printed.ToString());
        GameObject before = Find("Lien");
        Play("click Crédits");
        Assert.Equal("Credits", Scene);
        Assert.False(before);
        Play("click Quitter");
        Assert.True(Host.Quit);
    }

    [Fact]
    public void SoundSliders()
    {
        Start("Menu");
        Play("click Options", "slide VolumeMusique 0.25", "slide SonsFX -20", "slide SonsMusique -10");
        Assert.Equal(0.25f, Find("Musique").GetComponent<AudioSource>().volume);
        var mixer = Find("Mixage").GetComponent<MixLevels>().masterMixer;
        mixer.GetFloat("sfxVol", out float sfx);
        mixer.GetFloat("musicVol", out float music);
        Assert.Equal((-20f, -10f), (sfx, music));
    }

    [Fact]
    public void MenuPanelPopsAndButtonFades()
    {
        Start("Menu");
        Play("click Options", "wait 0.8");
        Transform visuel = Find("Visuel").transform;
        Assert.Equal(1f, visuel.localScale.x, 3);
        Assert.Equal(1f, Find("Options").GetComponent<Image>().material.GetFloat("_Reveal"), 3);
        // The panel is still there 0.1 s after closing and gone by 0.25 s.
        Play("click Fermer", "wait 0.1");
        Assert.NotNull(Find("PanneauOptions"));
        Play("wait 0.15");
        Assert.Null(Find("PanneauOptions"));
        Assert.Equal(0f, visuel.localScale.x, 3);
    }

    [Fact]
    public void IntroFadesThenLoadsTheLevel()
    {
        Start("Intro");
        // No fade before 2.9 s, nearly opaque by 4.4 s, and the level is loaded by 4.6 s.
        Play("wait 2.9");
        Assert.Null(Find("Fade"));
        Play("wait 1.5");
        Assert.True(Find("Fade").GetComponent<Image>().color.a > 0.9f);
        Assert.Equal("Intro", Scene);
        Play("wait 0.2");
        Assert.Equal("SampleScene", Scene);
    }

    [Fact]
    public void LevelSelectShowsOnlyOpenedLevels()
    {
        Start("SelectLevel");
        Play("wait 0.1");
        // The level's button shows only once that level has been loaded.
        Assert.Null(Find("SampleScene"));
        Host.Load("SampleScene");
        Host.Load("SelectLevel");
        Play("wait 0.1", "click SampleScene", "wait 1.3");
        Assert.Equal("SampleScene", Scene);
    }

    [Fact]
    public void MissionLetterOpensClosesThenTheHandShowsADrag()
    {
        Start("SampleScene");
        Play("wait 0.9");
        LettreBouton letter = Find("Lettre").GetComponent<LettreBouton>();
        Assert.False(letter.text.activeSelf);
        Play("wait 0.2");
        Assert.True(letter.text.activeSelf && letter.paperSound.isPlaying);
        Assert.Equal(IntroFR, TextOf("TexteLettre"));
        Play("wait 1", "mouse", "wait 1.1");
        Assert.False(letter.text.activeSelf);
        // The closed letter ends at (-825, 415) scaled to 0.075.
        Assert.Equal((-825f, 415f, 0.075f), (letter.rect.anchoredPosition.x, letter.rect.anchoredPosition.y, MathF.Round(letter.transform.localScale.x, 3)));
        Play("hover Lettre");
        Assert.Equal(2.2f, letter.transform.localScale.x);
        Play("leave Lettre");
        Assert.Equal(2f, letter.transform.localScale.x);
        Play("wait 1.5");
        Assert.True(Find("CarteMain").activeSelf);
        Assert.Equal(1f, Find("Main").GetComponent<Image>().color.a);
        Play("wait 5");
        Assert.NotNull(Find("Main"));
        At("Main", 125, 0);
        Play("wait 2");
        Assert.Null(Find("Main"));
    }

    [Fact]
    public void CardsGoIntoSlotsAndBackToTheirButton()
    {
        Start("SampleScene");
        ActionInTimeline line = Find("TimeLine").GetComponent<ActionInTimeline>();
        Play("wait 0.1", "drag Droite Slot0");
        GameObject card = line.Action[0];
        Assert.Equal(Find("Case0").transform, card.transform.parent);
        Assert.Equal(1, Find("Droite").transform.childCount);
        Play("drag Case0 Canvas");
        Assert.True(line.Action[0] == null);
        Assert.Equal(Find("Droite").transform, card.transform.parent);
        At(card.name, -600, -300);
        Play("drag Pioches Slot1");
        // There is one pickaxe: placing it leaves 0 and taking it back gives 1.
        Assert.Equal("0", TextOf("PiochesRestant"));
        Play("drag Case1 Canvas");
        Assert.Equal("1", TextOf("PiochesRestant"));
    }

    [Fact]
    public void RepeatButtonsHideAtTheCardsLimits()
    {
        Start("SampleScene");
        Play("wait 0.1", "drag Droite Slot0", "drag Cartons Slot1", "drag Pioches Slot2");
        // At one repeat there is no minus button.
        Assert.Null(Find("Moins0"));
        // Starting from 1, fourteen clicks reach 15; the fifteenth is refused. Cartons stops at 5,
        // and Pioches has no repeat control.
        for (int i = 1; i < 15; i++) Play("click Plus0");
        Assert.False(Program.Do("click Plus0"));
        Assert.Equal("15", TextOf("Nb0"));
        Play("click Moins0");
        Assert.NotNull(Find("Plus0"));
        for (int i = 1; i < 5; i++) Play("click Plus1");
        Assert.False(Program.Do("click Plus1"));
        Assert.Null(Find("Repeat2"));
    }

    [Fact]
    public void PlayingMovesThePlayerEachSecondAndLocksTheSlots()
    {
        PlayCards("Droite*2", "Attendre");
        Assert.False(Find("Slot0").GetComponent<ItemSlot>().enabled);
        Assert.Null(Find("Plus0"));
        // One step a second: x is 1 at 0.9 s and 2 at 1.9 s, and Attendre keeps it at 2.
        Play("wait 0.9");
        At("Joueur", 1, 0);
        Play("wait 1");
        At("Joueur", 2, 0);
        Play("wait 1");
        At("Joueur", 2, 0);
        Play("wait 7");
        // The strip ends 800 left of its starting x of 125, the x that a reload restores.
        Assert.Equal(125 - 800, Find("Bande").GetComponent<RectTransform>().anchoredPosition.x, 2);
    }

    [Fact]
    public void WallOnStopMovementLeavesThePlayerInPlace()
    {
        PlayCards("Gauche");
        Play("wait 1.1");
        At("Joueur", 0, 0);
        // The target point stays put as well, not only the player.
        At("PointJoueur", 0, 0);
    }

    [Fact]
    public void PickaxeBreaksTheWallWoodAndKeyGoToTheInventory()
    {
        PlayCards(ToTheBed);
        Play("wait 1.1");
        Assert.Null(Find("Clef"));
        Assert.NotNull(Find("IconeClef(Clone)"));
        Play("wait 2");
        Assert.Null(Find("MurCassable"));
        At("Explosion(Clone)", 3, 0);
        Play("wait 3");
        Assert.Null(Find("Lit"));
        At("LitCassé(Clone)", 4, 1);
        Assert.Equal("2", TextOf("Compteur"));
    }

    [Fact]
    public void PickaxeAwayFromAWallBreaksNothing()
    {
        PlayCards("Droite*2", "Gauche", "Pioches");
        Play("wait 4.5");
        Assert.NotNull(Find("MurCassable"));
        // Debug.Log writes to standard error, which is captured to check that the pickaxe logged
        // no exception. The second PlayCards reloads the scene.
        TextWriter error = Console.Error;
        var printed = new StringWriter();
        Console.SetError(printed);
        try { PlayCards("Droite", "Pioches"); Play("wait 2.5"); }
        finally { Console.SetError(error); }
        Assert.DoesNotContain("Exception", printed.ToString());
    }

    [Fact]
    public void ReloadPutsEverythingBack()
    {
        PlayCards(ToTheBed);
        // The cards take 2 + 1 + 2 + 1 = 6 steps, done by 6.1 s.
        Play("wait 6.1", "click Reload", "wait 1.6");
        At("Joueur", 0, 0);
        Assert.NotNull(Find("MurCassable"));
        Assert.NotNull(Find("Clef"));
        Assert.NotNull(Find("Lit"));
        Assert.Null(Find("IconeClef(Clone)"));
        Assert.Equal("0", TextOf("Compteur"));
        Assert.True(Find("Slot0").GetComponent<ItemSlot>().enabled);
        Assert.NotNull(Find("Play"));
        Assert.Equal(125f, Find("Bande").GetComponent<RectTransform>().anchoredPosition.x, 2);
    }

    [Fact]
    public void DoorWithTheItemsEndsTheLevel()
    {
        // 2 + 1 + 2 + 1 + 1 + 1 + 2 + 1 = 11 steps, so 12 s runs them all.
        PlayCards("Droite*2", "Pioches", "Droite*2", "PileBois", "Attendre", "Droite", "Cartons*2", "Droite");
        Play("wait 12");
        Assert.Equal("Mission accomplie !", TextOf("TexteLettre"));
        Play("mouse", "wait 0.1");
        Assert.NotNull(Find("FadeScene"));
        Play("wait 3");
        Assert.Equal("SelectLevel", Scene);
    }

    [Fact]
    public void DoorWithoutTheItemsOnlyStopsTheRun()
    {
        // 9 steps. The letter keeps the mission text, and the click reloads the level instead of
        // leaving it.
        PlayCards("Droite*2", "Pioches", "Droite*3", "Cartons*2", "Droite");
        Play("wait 10");
        Assert.True(Find("Joueur").transform.position.x > 5.5f);
        Assert.True(Find("Joueur").GetComponent<PlayerController>().HasDetected);
        Assert.Equal(IntroFR, TextOf("TexteLettre"));
        Play("mouse", "wait 3.5");
        Assert.Equal("SampleScene", Scene);
    }

    [Fact]
    public void SoldierStopsThePlayerInItsView()
    {
        PlayCards("Droite*2", "Pioches", "Droite*4");
        Play("wait 6.5");
        At("Joueur", 5, 0);
        Assert.True(Find("Joueur").GetComponent<PlayerController>().HasDetected);
        // Once it has seen the player, the soldier stays where it is for the next 2 s.
        Vector3 soldier = Find("Soldat").transform.position;
        Play("wait 2");
        Assert.Equal(soldier, Find("Soldat").transform.position);
    }

    [Fact]
    public void BoxHidesThePlayerAndReloadLetsTheSoldierSeeAgain()
    {
        PlayCards("Droite*2", "Pioches", "Droite*3", "Cartons*2");
        Play("wait 6.5");
        SoldatOrdeMovement soldier = Find("Soldat").GetComponent<SoldatOrdeMovement>();
        // The player is inside the soldier's view, yet the boxes keep it from being detected.
        Assert.True(Find("Vision").GetComponent<Collider2D>().OverlapPoint(Find("Joueur").transform.position));
        Assert.False(Find("Joueur").GetComponent<PlayerController>().HasDetected);
        Assert.False(soldier.CanBeDetecte);
        Play("click Reload");
        Assert.True(soldier.CanBeDetecte);
    }
}
