/*
 * Puts the game into a known state for each test and feeds it input given in world units.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static void menu()
    {
        // Clearing the saved choices makes each test start from the defaults.
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Game.start(7);
    }

    public static void field()
    {
        // Disables the spawner and removes its ghosts, so each test places its own.
        Game.click("Start");
        Object.FindObjectsOfType<EnemySpawn>()[0].enabled = false;
        foreach (Ghost ghost in Object.FindObjectsOfType<Ghost>())
            Object.Destroy(ghost.gameObject);
        Game.wait(5);
    }

    public static Ghost ghost(float x, float y, float speed = 0)
    {
        Ghost ghost = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Ghost"), new Vector3(x, y), Quaternion.identity).GetComponent<Ghost>();
        ghost.movement.speed = speed;
        return ghost;
    }

    /// <summary>
    /// Takes x, y pairs in world units and maps them to pixels at 100 per unit around the screen
    /// centre, so (-5, 2) becomes (300, 650).
    /// </summary>
    public static void draw(params float[] world) =>
        Game.draw(Enumerable.Range(0, world.Length / 2).Select(i => new Vector2(800 + 100 * world[2 * i], 450 + 100 * world[2 * i + 1])).ToArray());

    /// <summary>
    /// An equilateral triangle with 2-unit sides around (x, y), closed at its first corner.
    /// </summary>
    public static void triangle(float x, float y) => draw(x - 1, y - 0.58f, x + 1, y - 0.58f, x, y + 1.15f, x - 1, y - 0.58f);
    public static void circle(float x, float y) => draw(x + 1, y, x + 0.5f, y + 0.87f, x - 0.5f, y + 0.87f, x - 1, y, x - 0.5f, y - 0.87f, x + 0.5f, y - 0.87f, x + 1, y);
    public static void zed(float x, float y) => draw(x - 1, y + 0.75f, x + 1, y + 0.75f, x - 1, y - 0.75f, x + 1, y - 0.75f);

    public static T find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);
    public static GameObject shown(string wizard) => find<Wizard>(wizard).GetComponentInChildren<Spell>().transform.Find("Spell").gameObject;
    public static float health(Ghost ghost) => ghost.healthBar.sharedMaterial.GetFloat("_VisibleProcent");
}
