/*
 * Drives the game through the Play and Game helpers to check casting. A stroke makes only the
 * wizard whose shape it matches set its Cast flag. The spell then shows on the stroke half a
 * second later, and a cooldown refuses a second cast. Modifiers are reapplied from base values,
 * and the spells hurt and move ghosts. Each test starts with Play.menu and Play.field, so the
 * field has no spawner or ghosts, and advances time with Game.wait.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CastTests
{
    /// <summary>
    /// Doubles the spell's range and its first effect's intensity, so two instances give four times
    /// the base values.
    /// </summary>
    class Doubling : SpellModifier
    {
        public override void applyModifiers(ref SpellData spellData, ref EffectData[] effectData)
        {
            spellData.range *= 2;
            effectData[0].intensity *= 2;
        }
    }

    [Fact]
    public void onlyTheWizardOfTheDrawnShapeCasts()
    {
        Play.menu();
        Play.field();
        // Lists the names of the wizards whose animator has Cast set; each later assert adds one
        // name, so a wizard stays listed once it has cast.
        string[] cast() => Object.FindObjectsOfType<Wizard>().Where(w => w.wizardAnimator.GetBool("Cast")).Select(w => w.name).ToArray();
        // None of these four strokes (a point, a zigzag and two bent paths) matches a shape, so no
        // wizard casts.
        Play.draw(0, 0);
        Play.draw(-5, 0, -4.5f, 1, -4, 0, -3.5f, 1, -3, 0, -2.5f, 1);
        Play.draw(-3, -2, -2.2f, -2, -3.7f, 0.59f, -3, -2);
        Play.draw(-5, 2, -3.5f, 2, -4.91f, 0.59f, -4.28f, -0.77f);
        Assert.Empty(cast());
        // A straight 4-unit stroke from (-5, 2) to (-1, 2) is recognised as a line.
        Play.draw(-5, 2, -1, 2);
        Assert.Equal(new[] { "Line Wizard" }, cast());
        Play.triangle(-3, -1);
        Assert.Equal(new[] { "Line Wizard", "Triangle Wizard" }, cast());
        Play.circle(2, 0);
        Assert.Equal(new[] { "Line Wizard", "Triangle Wizard", "Circle Wizard" }, cast());
        Play.zed(-3, -3);
        Assert.Equal(4, cast().Length);
        // A 2-unit base with its apex 1.73 above it makes an equilateral triangle; its rotation is
        // the reference for the skewed one.
        Play.draw(-1, -3, 1, -3, 0, -1.27f, -1, -3);
        float equilateral = Play.find<ShapeRecognitionTriangle>("Triangle Wizard").Shape.rotation;
        // Moving the apex to (0.35, -1.87) skews the triangle, and the recognised rotation must
        // fall more than 4 below the reference.
        Play.draw(-1, -3, 1, -3, 0.35f, -1.87f, -1, -3);
        Assert.True(Play.find<ShapeRecognitionTriangle>("Triangle Wizard").Shape.rotation < equilateral - 4);
        Play.draw(-2, 3, 0, 3, -2.05f, 1.57f, -0.17f, 0.88f);
        Assert.InRange(Play.find<ShapeRecognitionZed>("Zed Wizard").Shape.rotation, -9, -4);
    }

    [Fact]
    public void castShowsTheSpellOnTheShapeAfterHalfASecondAndTheCooldownRefusesASecond()
    {
        Play.menu();
        Play.field();
        // A 4-unit stroke straight up from (-4, -2.5).
        Play.draw(-4, -2.5f, -4, 1.5f);
        GameObject spell = Play.shown("Line Wizard");
        // The spell is still hidden at 0.4 s and shown by 0.6 s.
        Game.wait(0.4f);
        Assert.False(spell.activeSelf);
        Game.wait(0.2f);
        Assert.True(spell.activeSelf);
        // It sits at the stroke's start, its x axis points up the stroke, and its scale of 4
        // matches the stroke's length.
        Assert.Equal("(-4.00, -2.50, 0.00)", spell.transform.position.ToString());
        Assert.Equal("(0.00, 1.00, 0.00)", (spell.transform.rotation * Vector3.right).ToString());
        Assert.Equal("(4.00, 4.00, 4.00)", spell.transform.lossyScale.ToString());
        Game.wait(0.5f);
        Assert.False(spell.activeSelf);
        Play.draw(-4, -2.5f, -4, 1.5f);
        GameObject bar = Play.find<Wizard>("Line Wizard").cooldownBar;
        Assert.InRange(bar.GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_VisibleProcent"), 0.8f, 0.99f);
        Assert.False(bar.GetComponent<Animator>().GetBool("Ready"));
        // The spell still has not shown, so the stroke drawn during the cooldown cast nothing; the
        // bar is now full and Ready is set.
        Game.wait(0.6f);
        Assert.False(spell.activeSelf);
        Assert.True(bar.GetComponent<Animator>().GetBool("Ready"));
        Assert.Equal(1, bar.GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_VisibleProcent"));
    }

    [Fact]
    public void spellModifiersRecomputeTheSpellFromItsBaseAndSetTheRecognisersRange()
    {
        Play.menu();
        Play.field();
        Wizard wizard = Play.find<Wizard>("Line Wizard");
        Spell spell = wizard.GetComponentInChildren<Spell>();
        Doubling doubling = new Doubling();
        // Two doublings turn the base range of 4 and intensity of 10 into 16 and 40; removing one
        // leaves 8 and 20, and the recogniser's range follows.
        wizard.addSpellModifier(doubling);
        wizard.addSpellModifier(new Doubling());
        Assert.Equal(16, spell.spellData.range);
        Assert.Equal(40, spell.effectsData[0].intensity);
        wizard.removeSpellModifier(doubling);
        Assert.Equal(8, spell.spellData.range);
        Assert.Equal(20, spell.effectsData[0].intensity);
        Assert.Equal(8, wizard.GetComponent<ShapeRecognition>().range);
        // A 2-unit stroke still gives a spell scaled 8 on y, the modified range.
        Play.draw(-7, 0, -5, 0);
        Game.wait(0.6f);
        Assert.Equal(8, Play.shown("Line Wizard").transform.lossyScale.y);
    }

    [Fact]
    public void spellsHurtAndPushGhostsScaledByTheirDefence()
    {
        Play.menu();
        ResourceManager.setActiveSpell(ShapeType.Line, "Rock Slide");
        Play.field();
        Play.draw(-4, -2, -4, 3);
        // This ghost moves at speed 1 beside the stroke; the slide costs it about a quarter of its
        // health and pushes it up the line to y 1.3–1.6.
        Ghost pushed = Play.ghost(-4.5f, 0, 1);
        Game.wait(1.1f);
        Assert.Equal(0.76f, Play.health(pushed), 3);
        Assert.InRange(pushed.transform.position.y, 1.3f, 1.6f);
        Assert.InRange(pushed.transform.position.x, -3.9f, -3.5f);

        Ghost burnt = Play.ghost(2, -2);
        Play.triangle(2, -2);
        Game.wait(1.25f);
        Assert.InRange(Play.health(burnt), 0.55f, 0.7f);
        Game.wait(1);
        Assert.InRange(Play.health(burnt), 0.2f, 0.35f);

        Ghost drawn = Play.ghost(2.8f, 2.6f);
        // The circle's spell pulls the ghost to within 0.6 of the drawn centre and hurts it.
        Play.circle(2, 2);
        Vector3 centre = Play.find<ShapeRecognitionCircle>("Circle Wizard").Shape.center;
        Game.wait(0.8f);
        Assert.InRange(((Vector2)(drawn.transform.position - centre)).magnitude, 0, 0.6f);
        Assert.True(Play.health(drawn) < 1);
    }

    [Fact]
    public void anInstantSpellHitsAGhostOnceACast()
    {
        Play.menu();
        Play.field();
        Ghost ghost = Play.ghost(-3, 2.5f);
        Play.draw(-5, 2.5f, -1, 2.5f);
        Game.wait(0.6f);
        float hit = Play.health(ghost);
        Assert.InRange(hit, 0.32f, 0.34f);
        // Over the next 0.4 s health drops only 0.03–0.06, so the cast does not hit again; after
        // the cooldown a second cast takes the rest.
        Game.wait(0.4f);
        Assert.InRange(hit - Play.health(ghost), 0.03f, 0.06f);
        Game.wait(1);
        Play.draw(-5, 2.5f, -1, 2.5f);
        Game.wait(0.6f);
        Assert.Equal(0, Play.health(ghost));
    }
}
