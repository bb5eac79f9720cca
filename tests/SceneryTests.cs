/*
 * Drives the game through the Play and Game helpers and checks scenery side effects as time
 * advances. The first test follows a spell cast from its drawn decals through the fire line and
 * fire circle decals into the global _EffectMap texture. It then reloads scene 1 with the
 * BackgroundAfterEffects tag removed and checks that fire still spawns. The second test checks the
 * menu's rune colour and pointer particles, the field camera and environment setup, and that trail
 * and triangle-edge particles are steered.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneryTests
{
    [Fact]
    public void castsLeaveDecalsAlongTheShapeAndFireInTheEffectMap()
    {
        Play.menu();
        Play.field();
        Wizard wizard = Play.find<Wizard>("Triangle Wizard");
        Play.triangle(-3, 0);
        Game.wait(0.5f);
        Transform decals = wizard.GetComponentInChildren<CastDecalManager>().transform;
        // Positions are compared as strings, so equality follows Vector3.ToString's two-decimal
        // rounding rather than exact floats.
        Assert.Equal(wizard.GetComponent<ShapeRecognition>().getEffectPositionList().Select(p => p.ToString()), decals.Cast<Transform>().Select(t => t.position.ToString()));
        Game.wait(0.5f);
        Transform fire = wizard.GetComponentInChildren<BackgroundDecalManagerFireLine>().transform;
        Assert.Equal(3, fire.childCount);
        Texture2D effectMap = (Texture2D)Shader.GetGlobalTexture("_EffectMap");
        // Once fire exists, at least one effect map pixel must have a non-zero red channel.
        Assert.Contains(effectMap.GetPixels(), p => p.r > 0);
        Game.wait(0.6f);
        // At 1.6 seconds after the cast, every cast decal has been removed.
        Assert.Equal(0, decals.childCount);

        Play.circle(2, 0);
        Game.wait(1);
        Transform circle = Play.find<Wizard>("Circle Wizard").GetComponentInChildren<BackgroundDecalManagerFireCircle>().transform;
        // The trailing 3 is a precision argument, so the scale is compared to three decimal
        // places.
        Assert.Equal(3, circle.GetChild(0).lossyScale.x, 3);
        Game.wait(2);
        Assert.Equal(0, fire.childCount);
        Assert.Equal(1, circle.childCount);
        Game.wait(1.5f);
        Assert.Equal(0, circle.childCount);
        // With both fires gone, no pixel keeps any red, so the map is cleared as well as painted.
        Assert.DoesNotContain(effectMap.GetPixels(), p => p.r > 0);

        Play.triangle(6.8f, -3.9f);
        Game.wait(1.2f);
        Assert.Contains(effectMap.GetPixels(), p => p.r > 0);
        // Red pixels exist, but none lie in column x = 0. GetPixels is row-major, so index y *
        // width is the first pixel of row y.
        Assert.DoesNotContain(Enumerable.Range(0, effectMap.height), y => effectMap.GetPixels()[y * effectMap.width].r > 0);

        SceneManager.LoadScene(1);
        // Untagging the object before the wait checks that fire decals still spawn when nothing
        // carries that tag.
        GameObject.FindGameObjectWithTag("BackgroundAfterEffects").tag = "Untagged";
        Game.wait(5);
        Play.triangle(-3, 0);
        Play.circle(2, 0);
        Game.wait(1.2f);
        Assert.Equal(3, Play.find<Wizard>("Triangle Wizard").GetComponentInChildren<BackgroundDecalManagerFireLine>().transform.childCount);
        Assert.Equal(1, Play.find<Wizard>("Circle Wizard").GetComponentInChildren<BackgroundDecalManagerFireCircle>().transform.childCount);
    }

    [Fact]
    public void screenAndSceneryAreSetUp()
    {
        Play.menu();
        Game.wait(1);
        Scroll scroll = Object.FindObjectsOfType<Scroll>().Single();
        // The rune colour cycles through the gradient every 4 seconds. For example, at Time.time 5
        // it is sampled at 5 % 4 / 4 = 0.25.
        Assert.Equal(scroll.gradient.Evaluate(Time.time % 4 / 4), Shader.GetGlobalColor("_RuneColor"));
        Assert.NotEqual(0, scroll.particleSys.particleCount);
        PointerParticles pointer = Object.FindObjectsOfType<PointerParticles>().Single();
        Input.SetMouse(true, new Vector3(1200, 700));
        Engine.RunFrame(Game.frame);
        // The mouse at screen point (1200, 700) must place the pointer at world (4, 2.5), with z
        // fixed at -5.
        Assert.Equal("(4.00, 2.50, -5.00)", pointer.transform.position.ToString());
        Assert.True(pointer.effects[0].isPlaying);
        Input.SetMouse(false, new Vector3(1200, 700));
        Engine.RunFrame(Game.frame);
        Assert.False(pointer.effects[0].isPlaying);

        Play.field();
        Camera camera = Camera.main;
        Assert.Equal(4.5f, camera.orthographicSize);
        // Compared to four decimal places.
        Assert.Equal(16f / 9, camera.rect.height, 4);
        Assert.Null(camera.GetComponent<AspectScaler>());
        Assert.Null(camera.GetComponent<ViewportScaler>());
        Assert.Equal("Hidden/Ghost Outline", camera.replacementShader.name);
        EnvironmentPopulation environment = Object.FindObjectsOfType<EnvironmentPopulation>().Single();
        Assert.Equal(32, environment.transform.childCount);
        Assert.All(environment.transform.Cast<Transform>(), t => Assert.Contains(t.GetComponent<SpriteRenderer>().sprite, environment.spriteList));
        BarColor bar = Object.FindObjectsOfType<BarColor>()[0];
        Assert.Equal(bar.color, bar.GetComponent<MeshRenderer>().sharedMaterial.GetColor("_Color"));

        Play.triangle(2, 0);
        Play.draw(-5, 0, -1, 0);
        Game.wait(0.8f);
        // Copies up to 100 live particles, trimmed to the count GetParticles returns. It keeps
        // only those whose remaining lifetime is below their start lifetime, so particles spawned
        // this instant are skipped.
        ParticleSystem.Particle[] steered(ParticleSystem system)
        {
            ParticleSystem.Particle[] particles = new ParticleSystem.Particle[100];
            return particles.Take(system.GetParticles(particles)).Where(p => p.remainingLifetime < p.startLifetime).ToArray();
        }
        ParticleSystem trail = Object.FindObjectsOfType<ParticlePath>().Single().GetComponent<ParticleSystem>();
        Assert.NotEmpty(steered(trail));
        // A normalised x of 0.98 means each aged particle moves almost along +x, matching the
        // stroke drawn from -5 to -1.
        Assert.All(steered(trail), p => Assert.Equal(0.98f, p.velocity.normalized.x, 2));
        foreach (ParticleNormaliseTriangle edge in Object.FindObjectsOfType<ParticleNormaliseTriangle>())
        {
            // The offset to the edge centre is flattened to the XY plane, so depth does not affect
            // the dot product.
            Vector3 centre = edge.edgeCenter.position - edge.transform.position;
            centre.z = 0;
            Assert.NotEmpty(steered(edge.GetComponent<ParticleSystem>()));
            // The dot of the unit direction with the velocity must be between 0.99 and 2.01. This
            // means each aged particle heads toward the edge centre at roughly 1 to 2 units per
            // second.
            Assert.All(steered(edge.GetComponent<ParticleSystem>()), p => Assert.InRange(Vector3.Dot(centre.normalized, p.velocity), 0.99f, 2.01f));
        }
    }
}
