/*
 * Checks ghost behaviour. It covers defence multipliers from resistance and armour, the three ways
 * effect managers combine and expire effects, and ignite burning. It also covers spawning and
 * movement, damage tints and the death cut-out, scoring and removal, and the shield losing lives
 * until defeat stops time. The defence and effect classes are called directly; the other tests run
 * the game through Play and Game and read health from the health bar's material.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GhostTests
{
    [Fact]
    public void defenceLowersTheResistedTypeAndRaisesTheOneItIsWeakToByArmour()
    {
        // The resisted type drops and the type it is weak to rises, by amounts set by armour:
        // light 0.2 and 0.1, medium 0.5 and 0.3, heavy 0.8 and 0.5. The fourth entry stays 1.
        Assert.Equal(new[] { 1f, 1f, 1f, 1f }, GhostDefence.getDefence(RezistanceType.None, ArmourType.Heavy));
        Assert.Equal(new[] { 0.8f, 1f, 1.1f, 1f }, GhostDefence.getDefence(RezistanceType.Fire, ArmourType.Light));
        Assert.Equal(new[] { 1.3f, 0.5f, 1f, 1f }, GhostDefence.getDefence(RezistanceType.Earth, ArmourType.Medium));
        Assert.Equal(new[] { 1f, 1.5f, 0.2f, 1f }, GhostDefence.getDefence(RezistanceType.Water, ArmourType.Heavy));
    }

    [Fact]
    public void effectManagersStackTheirEffectsAndDropEachAfterItsDuration()
    {
        // Max keeps the strongest live effect (10), Multiply the product (0.5 × 0.8 = 0.4), and
        // Additive the vector sum (2 up plus 1 right).
        EffectManagerMax ignite = new EffectManagerMax();
        ignite.addEffect(Game.effect(EffectType.Ignite, 5, 0.1f));
        ignite.addEffect(Game.effect(EffectType.Ignite, 10, 0.05f));
        ignite.addEffect(Game.effect(EffectType.Ignite, 3, 0.15f));
        Assert.Equal(10, ignite.getIntensity());
        EffectManagerMultiply dust = new EffectManagerMultiply();
        dust.addEffect(Game.effect(EffectType.Dust, 0.5f, 0.05f));
        dust.addEffect(Game.effect(EffectType.Dust, 0.8f, 0.1f));
        Assert.Equal(0.4f, dust.getIntensity(), 5);
        EffectManagerAdditive splash = new EffectManagerAdditive();
        splash.addEffect(new EffectDataSplash(Game.effect(EffectType.Splash, 2, 0.05f), Vector3.up));
        splash.addEffect(new EffectDataSplash(Game.effect(EffectType.Splash, 1, 0.1f), Vector3.right));
        Assert.Equal("(1.00, 2.00, 0.00)", splash.getResult().ToString());
        // Three updates outlast the 0.05 s effects but not the 0.1 s ones, leaving 5, 0.8 and one
        // unit right.
        for (int i = 0; i < 3; i++)
            foreach (EffectManager manager in new EffectManager[] { ignite, dust, splash })
                manager.update();
        Assert.Equal(5, ignite.getIntensity());
        Assert.Equal(0.8f, dust.getIntensity(), 5);
        Assert.Equal("(1.00, 0.00, 0.00)", splash.getResult().ToString());
        // Three more updates end the 0.1 s ignite, leaving 3; two after that end the 0.15 s one,
        // leaving 0 and the manager inactive.
        for (int i = 0; i < 3; i++)
            ignite.update();
        Assert.Equal(3, ignite.getIntensity());
        for (int i = 0; i < 2; i++)
            ignite.update();
        Assert.Equal(0, ignite.getIntensity());
        Assert.False(ignite.isActive());
    }

    [Fact]
    public void igniteBurnsTheGhostWithItsParticlesUntilItExpires()
    {
        Play.menu();
        Play.field();
        Ghost ghost = Play.ghost(-3, 2.5f);
        ParticleSystem particles = ghost.visuals.igniteEffectParticles[0];
        Play.draw(-5, 2.5f, -1, 2.5f);
        Game.wait(1);
        Assert.True(particles.emission.enabled);
        Assert.NotEqual(0, particles.particleCount);
        float burning = Play.health(ghost);
        Game.wait(1);
        // Burning costs 0.11 of health per second. By 3.6 s after the cast the emission has
        // stopped and health holds steady.
        Assert.Equal(0.11f, burning - Play.health(ghost), 2);
        Game.wait(1.6f);
        Assert.False(particles.emission.enabled);
        float burnt = Play.health(ghost);
        Game.wait(1);
        Assert.Equal(burnt, Play.health(ghost));
    }

    [Fact]
    public void ghostsComeFromTheLeftAtRandomHeightsSortedTintedAndCutOut()
    {
        Play.menu();
        Game.click("Start");
        var spawned = new Dictionary<Ghost, Vector3>();
        // Runs 480 frames, recording each ghost's position when it is first seen.
        for (int i = 0; i < 480; i++)
        {
            Engine.RunFrame(Game.frame);
            foreach (Ghost ghost in Object.FindObjectsOfType<Ghost>().Where(g => !spawned.ContainsKey(g)))
                spawned[ghost] = ghost.transform.position;
        }
        Assert.True(spawned.Count > 1);
        // Ghosts spawn just inside x -10, at heights within ±3.5, and no two share a height.
        Assert.All(spawned.Values, p => Assert.InRange(p.x, -10, -9.98f));
        Assert.All(spawned.Values, p => Assert.InRange(p.y, -3.5f, 3.5f));
        Assert.Equal(spawned.Count, spawned.Values.Select(p => p.y).Distinct().Count());
        Ghost first = spawned.Keys.First();
        Vector3 start = first.transform.position;
        Game.wait(1);
        // A ghost moves 1 unit right per second and keeps its height.
        Assert.Equal(1, first.transform.position.x - start.x, 1);
        Assert.Equal(start.y, first.transform.position.y);
        Assert.True(first.GetComponentInChildren<VisualComponentController>().GetComponent<Animator>().GetBool("Random"));
        SpriteRenderer body(Ghost ghost) => ghost.GetComponentInChildren<SpriteRenderer>();
        Ghost[] ghosts = spawned.Keys.OrderBy(g => g.transform.position.y).ToArray();
        // The lower ghost has the higher sorting order, so it draws in front.
        Assert.True(body(ghosts[0]).sortingOrder > body(ghosts[1]).sortingOrder);

        // Water damage tints the body blue within 0.1 s, and the tint is gone by 0.4 s, with no
        // cut-out while the ghost lives.
        ghosts[0].dealDamage(10, DamageType.Water);
        Game.wait(0.1f);
        Color tint = body(ghosts[0]).sharedMaterial.GetColor("_ColorTint");
        Assert.True(tint.b > tint.r);
        Game.wait(0.3f);
        Assert.Equal(Color.white, body(ghosts[0]).sharedMaterial.GetColor("_ColorTint"));
        Assert.Equal(0, body(ghosts[0]).sharedMaterial.GetFloat("_CutoutFactor"));
        // A lethal hit starts the death cut-out, about halfway done after 0.5 s, and sets a
        // rotation in the material.
        ghosts[0].dealDamage(1000, DamageType.Fire);
        Game.wait(0.5f);
        Assert.InRange(body(ghosts[0]).sharedMaterial.GetFloat("_CutoutFactor"), 0.4f, 0.6f);
        Assert.NotEqual(0, body(ghosts[0]).sharedMaterial.GetMatrix("_Rotation")[0, 0]);
    }

    [Fact]
    public void aKilledGhostStopsScoresOnceAndIsRemovedAfterItsDeath()
    {
        Play.menu();
        Play.field();
        Ghost ghost = Play.ghost(-4, 2.5f, 1);
        // With 50 health, one default line cast kills the ghost.
        ghost.maxHealth = 50;
        Play.draw(-5, 2.5f, -1, 2.5f);
        Game.wait(0.6f);
        Text score = GameObject.FindGameObjectWithTag("Score").GetComponent<Text>();
        // The kill scores 10; the dead ghost then neither moves nor scores again, and it is gone
        // within 1.1 s more.
        Assert.Equal("Score: 10", score.text);
        Vector3 position = ghost.transform.position;
        Game.wait(0.3f);
        Assert.Equal(position, ghost.transform.position);
        Assert.Equal("Score: 10", score.text);
        Game.wait(0.8f);
        Assert.True(ghost == null);
    }

    [Fact]
    public void ghostsReachingTheShieldTakeItsLivesUntilDefeatStopsTime()
    {
        Play.menu();
        Play.field();
        Shield shield = GameObject.FindGameObjectWithTag("Shield").GetComponent<Shield>();
        // A ghost at x 5 moving at speed 1 reaches the shield within 1.2 s, stops there, and takes
        // one of five lives, cracking the shield by 0.2.
        Ghost ghost = Play.ghost(5, 0, 1);
        Game.wait(1.2f);
        Assert.False(ghost.movement.enabled);
        Assert.Equal("Lives: 4", shield.livesText.text);
        Assert.Equal(0.2f, shield.GetComponent<SpriteRenderer>().sharedMaterial.GetFloat("_CrackAmount"), 3);
        Assert.False(shield.defeatScreen.activeSelf);
        Game.wait(0.5f);
        Assert.True(ghost == null);
        // Four more ghosts at the shield take the last four lives.
        for (int i = 0; i < 4; i++)
            Play.ghost(5.4f, i - 2);
        Game.wait(1);
        Assert.Equal("Lives: 0", shield.livesText.text);
        Assert.True(shield.defeatScreen.activeSelf);
        // Once the defeat screen shows, Time.time no longer advances.
        float time = Time.time;
        Game.wait(1);
        Assert.Equal(time, Time.time);
    }
}
