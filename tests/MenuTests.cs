/*
 * Checks the main menu and the library by clicking labels. Start loads the field with the default
 * spells and staves. The library stores those defaults in PlayerPrefs and colours its tabs by
 * which one is open. A spells tab lays out and previews a shape's spells, and a second click on a
 * spell or staff chooses it for that shape's wizard.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void startLoadsTheGameWithTheDefaultsOnAFirstRun()
    {
        Play.menu();
        // With PlayerPrefs emptied by Play.menu, the wizards get Magma Ball, Fire Path and the
        // Wooden Staff, and the score starts at 0.
        Assert.True(Game.click("Start"));
        Assert.Equal("Magma Ball(Clone)", Play.find<Wizard>("Line Wizard").GetComponentInChildren<Spell>().name);
        Assert.Equal("Fire Path(Clone)", Play.find<Wizard>("Zed Wizard").GetComponentInChildren<Spell>().name);
        Assert.Equal("Wooden Staff(Clone)", Play.find<Wizard>("Circle Wizard").staffHand.GetChild(0).name);
        Assert.Equal("Score: 0", GameObject.FindGameObjectWithTag("Score").GetComponent<Text>().text);
    }

    [Fact]
    public void libraryOpensOnItsLastTabsWithTheDefaultsAndBackHidesIt()
    {
        Play.menu();
        // Opening the library writes the default choices into PlayerPrefs.
        Game.click("Library");
        Assert.Equal("Implosion", PlayerPrefs.GetString("SpellCircle"));
        Assert.Equal("Wooden Staff", PlayerPrefs.GetString("StaffZed"));
        DisplayTab spells = Play.find<DisplayTab>("Spells"), staves = Play.find<DisplayTab>("Staves");
        // The staves tab is open and the selected shape tab (Zed) shares its colour. Another shape
        // tab is 0.6 as bright and the closed spells tab 0.75, with alpha kept at 1.
        Assert.True(staves.display.activeSelf);
        Assert.False(spells.display.activeSelf);
        Assert.Equal(staves.color.ToString(), Play.find<DescriptionTab>("Zed").coloredSprite.color.ToString());
        Color darker = staves.color * 0.6f;
        darker.a = 1;
        Assert.Equal(darker.ToString(), Play.find<DescriptionTab>("Line").coloredSprite.color.ToString());
        Color disabled = spells.color * 0.75f;
        disabled.a = 1;
        Assert.Equal(disabled.ToString(), spells.coloredSprite.color.ToString());
        // Back removes the library and leaves a menu offering only Start and Library.
        Game.click("Back");
        Assert.Empty(Object.FindObjectsOfType<SelectionMenu>());
        Assert.False(staves.display.activeSelf);
        Assert.Equal("menu: Start, Library", Game.screen());
    }

    [Fact]
    public void spellsTabListsEachDamageTypeInItsColumnAndPreviewsTheClickedSpell()
    {
        Play.menu();
        foreach (string label in new[] { "Library", "Line", "Spells" })
            Game.click(label);
        ContainerGUI[] containers = Object.FindObjectsOfType<ContainerGUI>();
        // The line's two spells sit in one column per damage type, at x -470 and -170.
        Assert.Equal(new[] { "Magma Ball", "Rock Slide" }, containers.Select(c => c.ContainedObject.name));
        Assert.Equal(new[] { -470f, -170f }, containers.Select(c => c.transform.localPosition.x));
        Game.click("Rock Slide");
        Text details = Play.find<Text>("Details");
        Assert.StartsWith("<i>Damage Type:</i> <b><color=#00FF00>Earth</color></b>\n<i>Damage:</i> <b><color=#00FF00>30</color></b>\n<i>Cooldown:</i> <b>3</b>", details.text);
        Assert.EndsWith("<i>Range:</i> <b>5</b>\nPushes enemies along the line and slows them.", details.text);
        // The preview is the single end-of-cast object under a Rock Slide clone; it hides by 0.6 s
        // and shows again a second later, so it repeats.
        GameObject preview = Object.FindObjectsOfType<SpellEndCast>().Single().gameObject;
        Assert.Equal("Rock Slide(Clone)", preview.transform.parent.name);
        Assert.Equal("(3.00, -1.00, -5.00)", preview.transform.position.ToString());
        Game.wait(0.6f);
        Assert.False(preview.activeSelf);
        Game.wait(1);
        Assert.True(preview.activeSelf);
        // The Triangle tab shows its spell's damage per second, duration and ignite effect.
        Game.click("Triangle");
        Assert.Contains("<i>Damage per sec:</i> <b><color=#FF0000>40</color></b>\n<i>Duration:</i> <b>1.5</b> seconds", details.text);
        Assert.Contains("\n\n<b><color=#FF0000>Ignites</color></b> enemies for <b><color=#FF0000>5</color></b> damage per sec for <b>2</b> seconds.", details.text);
    }

    [Fact]
    public void theChosenSpellIsKeptAndCastByTheShapesWizard()
    {
        Play.menu();
        // The first Rock Slide click only previews; the second chooses the spell.
        foreach (string label in new[] { "Library", "Line", "Spells", "Rock Slide", "Rock Slide", "Back" })
            Game.click(label);
        Assert.Equal("Rock Slide", PlayerPrefs.GetString("SpellLine"));
        Play.field();
        Assert.Equal(new Color(0.361f, 1f, 0.361f), Play.find<Wizard>("Line Wizard").coloredSprites[0].color);
        Play.draw(-4, 2, 0, 2);
        Game.wait(0.6f);
        Assert.Equal("Rock Slide(Clone)", Object.FindObjectsOfType<SpellEndCast>().Single().transform.parent.name);
    }

    [Fact]
    public void stavesArePreviewedThenChosenForTheShapesWizard()
    {
        Play.menu();
        Game.click("Library");
        Game.click("Line");
        // A first click previews the staff at scale 2 and leaves the saved choice as Wooden Staff.
        Game.click("Crystal Staff");
        Assert.Equal("A staff crowned with a crystal.", Play.find<Text>("Details").text);
        StaffDescriptor preview = Object.FindObjectsOfType<StaffDescriptor>().Single();
        Assert.Equal("Crystal Staff(Clone)", preview.name);
        Assert.Equal("(2.00, 2.00, 1.00)", preview.transform.localScale.ToString());
        Assert.Equal("Wooden Staff", PlayerPrefs.GetString("StaffLine"));
        // The second click saves the staff for Line alone; Zed keeps its default.
        Game.click("Crystal Staff");
        Assert.Equal("Crystal Staff", PlayerPrefs.GetString("StaffLine"));
        Assert.Equal("Wooden Staff", PlayerPrefs.GetString("StaffZed"));
        Game.click("Back");
        Game.click("Start");
        Assert.Equal("Crystal Staff(Clone)", Play.find<Wizard>("Line Wizard").staffHand.GetChild(0).name);
    }
}
