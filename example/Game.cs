// The game's start. It does Unity's part: registers the prefabs in Resources, builds the two scenes
// (blank materials and sprites where the art would be), feeds the mouse and the buttons a frame at a
// time from the commands on standard input, and prints what the screen shows after each command.
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Commands reach the game only as button listeners, Input.SetMouse calls and Engine.RunFrame
/// calls, and each command advances time in whole frames of length frame; the scene field is the
/// one piece of state screen uses to choose its report.
/// </summary>
public static class Game
{
    /// <summary>
    /// Fixed length of every simulated frame: wait(1) runs 60 of them, and draw spends one on each
    /// interpolated mouse position.
    /// </summary>
    public const float frame = 1 / 60f;
    const string usage = "commands: click LABEL | draw X,Y X,Y ... | wait SECONDS";
    /// <summary>
    /// One material made from the Sprites/Default shader, handed to every renderer that sprite
    /// creates, to the ghost visuals' base material and to the background effect.
    /// </summary>
    static Material blank = new Material(Shader.Find("Sprites/Default"));
    /// <summary>
    /// Set to 0 by buildMenu and to 1 by buildGame as SceneManager runs them; screen branches on
    /// it.
    /// </summary>
    static int scene;

    /// <summary>
    /// Prints the first screen, then answers each input line with the line prefixed by "&gt; " and
    /// the command's output on the next line.
    /// </summary>
    public static void Main(string[] args)
    {
        // The default culture is set to invariant so the F2 numbers and vector text in screen use
        // a dot as decimal separator whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        // Without an argument the tick count seeds the run, so two runs differ; a seed that is not
        // an integer makes int.Parse throw before anything is built.
        start(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount);
        Console.WriteLine(screen());
        // ReadLine gives null at the end of input, which ends the loop and the program.
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine("> " + line + "\n" + command(line));
    }

    /// <summary>
    /// The order matters. The seed comes first so every Random call made while building is
    /// repeatable. Prefabs are registered before any scene because buildMenu and buildGame load
    /// Prefabs/Container, Prefabs/Ghost and Prefabs/Ground from Resources. LoadScene(0) selects
    /// buildMenu, the first entry of the scenes array, and one frame runs before the first screen
    /// is printed.
    /// </summary>
    public static void start(int seed)
    {
        UnityEngine.Random.InitState(seed);
        registerPrefabs();
        SceneManager.scenes = new Action[] { buildMenu, buildGame };
        SceneManager.LoadScene(0);
        Engine.RunFrame(frame);
    }

    /// <summary>
    /// Splits off the first word as the verb and keeps the rest whole, so "click Some Label" still
    /// passes the full label. A line without a space, including an empty one, gets the usage text.
    /// So does an unknown verb, or a wait whose number fails to parse, which skips the wait branch
    /// and then fails the draw test.
    /// </summary>
    public static string command(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        if (words.Length < 2)
            return usage;
        if (words[0] == "click")
            return click(words[1]) ? screen() : "no active button " + words[1];
        if (words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            wait(seconds);
            return screen();
        }
        if (words[0] != "draw")
            return usage;
        try
        {
            // Each point is written X,Y, so "draw 0,0 30,40" gives (0,0) and (30,40). A point
            // without a comma makes p[1] throw IndexOutOfRangeException, and a bad number throws
            // FormatException; both are answered with usage. Anything after a second comma is
            // ignored. ToArray forces the lazy Select inside the try, so these errors are caught
            // here. Because the line was trimmed, the text after the verb holds a non-space
            // character, so draw always gets at least one point.
            draw(words[1].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split(','))
                .Select(p => new Vector2(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture))).ToArray());
        }
        catch (FormatException)
        {
            return usage;
        }
        catch (IndexOutOfRangeException)
        {
            return usage;
        }
        return screen();
    }

    /// <summary>
    /// Looks for a Button whose child Text reads exactly the label, which is how button lays them
    /// out; when several match, the first one the lookup returns wins. The listeners are invoked
    /// directly instead of through a mouse press, so the button's position plays no part. One frame
    /// then runs so the click's effects show in the next screen.
    /// </summary>
    public static bool click(string label)
    {
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => b.GetComponentInChildren<Text>()?.text == label);
        if (button == null)
            return false;
        button.onClick.Invoke();
        Engine.RunFrame(frame);
        return true;
    }

    /// <summary>
    /// Holds the mouse down at the first point for one frame, then walks each segment in equal
    /// steps of at most 10 units, one frame per step, and finally releases. Example: (0,0) to
    /// (30,40) is 50 long, giving 5 steps at (6,8), (12,16), (18,24), (24,32) and (30,40). A
    /// repeated point still gets one step through Math.Max, and a single point gives just a press
    /// and a release. An empty array throws on points[0].
    /// </summary>
    public static void draw(params Vector2[] points)
    {
        Input.SetMouse(true, points[0]);
        Engine.RunFrame(frame);
        for (int i = 1; i < points.Length; i++)
        {
            int steps = Math.Max(1, (int)Math.Ceiling((points[i] - points[i - 1]).magnitude / 10));
            for (int step = 1; step <= steps; step++)
            {
                // The float cast keeps step / steps from being integer division, which would leave
                // the mouse at the segment's start until the last step.
                Input.SetMouse(true, points[i - 1] + (points[i] - points[i - 1]) * ((float)step / steps));
                Engine.RunFrame(frame);
            }
        }
        // Releasing at the last point means the release frame does not move the mouse.
        Input.SetMouse(false, points[points.Length - 1]);
        Engine.RunFrame(frame);
    }

    /// <summary>
    /// Rounds the time to whole frames: 0.5 s gives 30 frames, 0.005 s rounds to 0 frames, and a
    /// negative time runs none.
    /// </summary>
    public static void wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / frame); i++)
            Engine.RunFrame(frame);
    }

    /// <summary>
    /// Builds the text report from the objects that exist now, using the game layout when scene is
    /// 1 and the library layout otherwise.
    /// </summary>
    public static string screen()
    {
        StringBuilder text = new StringBuilder();
        if (scene == 1)
        {
            // The shield and the score are found by the tags buildGame gives them, so renaming
            // either tag there breaks this report.
            Shield shield = GameObject.FindGameObjectWithTag("Shield").GetComponent<Shield>();
            text.AppendLine(GameObject.FindGameObjectWithTag("Score").GetComponent<Text>().text + "  " + shield.livesText.text + (shield.defeatScreen.activeSelf ? "  DEFEAT" : ""));
            // Ghost health and wizard cooldown are read from the _VisibleProcent float on each
            // bar's shared material and printed to two decimals; readiness comes from the Ready
            // bool on the cooldown bar's Animator.
            foreach (Ghost ghost in Object.FindObjectsOfType<Ghost>())
                text.AppendLine($"ghost at {(Vector2)ghost.transform.position} health {ghost.healthBar.sharedMaterial.GetFloat("_VisibleProcent"):F2}");
            foreach (Wizard wizard in Object.FindObjectsOfType<Wizard>())
                text.AppendLine($"{wizard.name}: cooldown {wizard.cooldownBar.GetComponent<MeshRenderer>().sharedMaterial.GetFloat("_VisibleProcent"):F2}"
                    + (wizard.cooldownBar.GetComponent<Animator>().GetBool("Ready") ? " ready" : ""));
            // Each SpellEndCast found marks a cast spell body. Its parent is the spell root,
            // printed without the "(Clone)" suffix, and the code expects the root's own parent to
            // carry the ShapeRecognition whose shape type is printed.
            foreach (SpellEndCast shown in Object.FindObjectsOfType<SpellEndCast>())
                text.AppendLine($"spell {shown.transform.parent.name.Replace("(Clone)", "")} ({shown.transform.parent.parent.GetComponent<ShapeRecognition>().shapeType}) at {(Vector2)shown.transform.position}");
            return text.ToString().TrimEnd();
        }
        // With no SelectionMenu found, only the main menu's two button labels are printed.
        SelectionMenu menu = Object.FindObjectsOfType<SelectionMenu>().FirstOrDefault();
        if (menu == null)
            return "menu: Start, Library";
        // Treats the tab of type T that is the last child of its parent as the selected one and
        // returns its object name, which button set to the tab's label; First throws if no such
        // tab is last among its siblings.
        string selected<T>() where T : Component => Object.FindObjectsOfType<T>().First(t => t.transform.GetSiblingIndex() == t.transform.parent.childCount - 1).name;
        text.AppendLine($"library: {selected<DescriptionTab>()} / {selected<DisplayTab>()}");
        // The shown tab is the one whose display object is active; a tab that is not
        // DisplayTabSpells is cast to DisplayTabStaves, the only other kind buildMenu makes.
        DisplayTab display = Object.FindObjectsOfType<DisplayTab>().First(t => t.display.activeSelf);
        (Transform highlight, Transform selection, Text details) = display is DisplayTabSpells spells
            ? (spells.highlight, spells.selection, spells.detailsText)
            : (((DisplayTabStaves)display).highlight, ((DisplayTabStaves)display).selection, ((DisplayTabStaves)display).detailsText);
        // A container is marked highlighted or selected when that transform lies within 0.01 units
        // of it, since 1e-4 is 0.01 squared.
        foreach (ContainerGUI container in Object.FindObjectsOfType<ContainerGUI>())
        {
            Vector3 position = container.transform.position;
            text.AppendLine("  " + container.ContainedObject.name + ((highlight.position - position).sqrMagnitude < 1e-4f ? " [highlighted]" : "")
                + ((selection.position - position).sqrMagnitude < 1e-4f ? " [selected]" : ""));
        }
        // The shown tab's details text follows the list, and TrimEnd drops the trailing newline.
        return (text + details.text).TrimEnd();
    }

    /// <summary>
    /// Passing false to SetParent keeps local values, so the given position is relative to the
    /// parent; with a null parent it is a world position.
    /// </summary>
    static GameObject make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.SetParent(parent, false);
        gameObject.transform.localPosition = new Vector3(x, y, z);
        return gameObject;
    }

    static T add<T>(GameObject gameObject) where T : Component => gameObject.AddComponent<T>();
    static T add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component => make(name, parent, x, y).AddComponent<T>();
    /// <summary>
    /// Creates an instance without running any constructor or field initialiser, so every field
    /// stays zero or null until set; effect and spell&lt;T&gt; build EffectData and SpellData this
    /// way.
    /// </summary>
    static T data<T>() => (T)RuntimeHelpers.GetUninitializedObject(typeof(T));

    /// <summary>
    /// Every renderer made here shares the one blank material.
    /// </summary>
    static T sprite<T>(GameObject gameObject) where T : Renderer
    {
        T renderer = gameObject.AddComponent<T>();
        renderer.sharedMaterial = blank;
        return renderer;
    }

    /// <summary>
    /// The label goes on a child Text named Label, where click and screen look for it, and the
    /// button object itself takes the label as its name.
    /// </summary>
    static GameObject button(string label, Transform parent, float x, float y, UnityAction onClick)
    {
        GameObject gameObject = make(label, parent, x, y);
        add<Image>(gameObject);
        add<Text>("Label", gameObject.transform).text = label;
        add<Button>(gameObject).onClick.AddListener(onClick);
        return gameObject;
    }

    /// <summary>
    /// The camera sits at z -10 and is tagged MainCamera. An orthographic size of 4.5 shows 9 units
    /// of height, which matches the ±4.5 environment bounds and the 9-unit shield collider in
    /// buildGame.
    /// </summary>
    static GameObject mainCamera()
    {
        GameObject eye = make("Main Camera", null, 0, 0, -10);
        eye.tag = "MainCamera";
        add<Camera>(eye).orthographicSize = 4.5f;
        return eye;
    }

    /// <summary>
    /// Fields other than type, intensity and duration keep zero or null, because data skips the
    /// constructor.
    /// </summary>
    public static EffectData effect(EffectType type, float intensity, float duration)
    {
        EffectData effect = data<EffectData>();
        effect.type = type;
        effect.intensity = intensity;
        effect.duration = duration;
        return effect;
    }

    /// <summary>
    /// Builds and registers one spell prefab. The root holds the spell component T, its data, a
    /// SpellDescriptor and a cast decal manager. The body beneath it is inactive and holds the
    /// collider, SpellEndCast and an Animator. The body's default clip plays when the body becomes
    /// active and sends endCast after the duration, but never sooner than 0.5 s: Magma Ball, with
    /// duration 0, ends at 0.5 s, and Combustion, with 1.5, at 1.5 s. The body is returned so the
    /// caller can add its collider and effects. Decals/Cast must already be registered.
    /// </summary>
    static Transform spell<T>(string path, DamageType type, float damage, float cooldown, float range, float duration, string extra, params EffectData[] effects) where T : Spell
    {
        GameObject root = make("Spell");
        T spell = add<T>(root);
        spell.spellData = data<SpellData>();
        spell.spellData.damageType = type;
        spell.spellData.damage = damage;
        spell.spellData.cooldown = cooldown;
        spell.spellData.range = range;
        spell.effectsData = effects;
        SpellDescriptor descriptor = add<SpellDescriptor>(root);
        descriptor.duration = duration;
        // The animation loop runs 1.5 s past the duration, for example 3 s for Combustion.
        descriptor.animationLoop = duration + 1.5f;
        descriptor.extraDescription = extra;
        CastDecalManager decals = add<CastDecalManager>("Cast Decals", root.transform);
        decals.decal = Resources.Load<GameObject>("Decals/Cast");
        decals.duration = 0.5f;
        decals.decalLifeSpan = 1;
        GameObject body = make("Spell", root.transform);
        body.SetActive(false);
        add<SpellCollider>(body);
        add<SpellEndCast>(body);
        add<Animator>(body).AddEvent("", Math.Max(duration, 0.5f), "endCast");
        Resources.Add(path, root);
        return body.transform;
    }

    static ParticleSystem particles(string name, Transform parent, float x, float y)
    {
        ParticleSystem particles = add<ParticleSystem>(name, parent, x, y);
        particles.main.startSpeed = new ParticleSystem.MinMaxCurve(1, 2);
        particles.main.startLifetime = 1;
        return particles;
    }

    /// <summary>
    /// Registers a fire decal prefab under "Decals/" plus the given name and puts a manager of type
    /// T on the spell root, which is the parent of the body passed in. The decal's Animator sends
    /// Destroy 0.5 s after its Destroy trigger. Only the line and circle managers are configured,
    /// and the circle manager gets no spawn interval.
    /// </summary>
    static void fireDecals<T>(Transform spell, string decal) where T : BackgroundDecalManager
    {
        GameObject prefab = make("Fire");
        sprite<SpriteRenderer>(prefab);
        add<BackgroundDecal>(prefab);
        add<Animator>(prefab).AddEvent("Destroy", 0.5f, "Destroy");
        Resources.Add("Decals/" + decal, prefab);
        T manager = add<T>("Fire Decals", spell.parent);
        if (manager is BackgroundDecalManagerFireLine line)
        {
            line.fireLineDecal = prefab;
            line.decalLifeSpan = 3;
            line.spawnDelay = 0.5f;
            line.spawnInterval = 0.2f;
        }
        else if (manager is BackgroundDecalManagerFireCircle circle)
        {
            circle.fireCircleDecal = prefab;
            circle.decalLifeSpan = 3;
            circle.spawnDelay = 0.5f;
        }
    }

    /// <summary>
    /// Cast is registered first because each spell&lt;T&gt; call loads Decals/Cast while building
    /// its prefab; the Container, Ground and Ghost prefabs must exist before buildMenu and
    /// buildGame load them.
    /// </summary>
    static void registerPrefabs()
    {
        GameObject cast = make("Cast");
        sprite<SpriteRenderer>(cast);
        Resources.Add("Decals/Cast", cast);

        // After the path come damage type, damage, cooldown, range, duration and extra text, so
        // Magma Ball deals 60 fire damage with cooldown 2, range 4 and duration 0.
        Transform magma = spell<InstantSpell>("Spells/Line/Magma Ball", DamageType.Fire, 60, 2, 4, 0, "\nA ball of magma rolls along the line.", effect(EffectType.Ignite, 10, 3));
        // Offset 0.5 with width 1 makes the box span x 0 to 1 in the body's space; the trail bends
        // at x 0.5 and ends at x 1 along the same span.
        BoxCollider2D line = add<BoxCollider2D>(magma.gameObject);
        line.offset = new Vector2(0.5f, 0);
        line.size = new Vector2(1, 0.3f);
        ParticlePath path = add<ParticlePath>(particles("Trail", magma, 0, 0).gameObject);
        path.targetPoints = new[] { make("Bend", magma, 0.5f, 0.1f).transform, make("End", magma, 1, 0).transform };

        Transform rocks = spell<SplashInstantSpell>("Spells/Line/Rock Slide", DamageType.Earth, 30, 3, 5, 0, "\nPushes enemies along the line and slows them.",
            effect(EffectType.Splash, 3, 0.5f), effect(EffectType.Dust, 0.5f, 2));
        BoxCollider2D slide = add<BoxCollider2D>(rocks.gameObject);
        slide.offset = new Vector2(0.5f, 0);
        slide.size = new Vector2(1, 0.3f);

        Transform combustion = spell<AreaSpell>("Spells/Triangle/Combustion", DamageType.Fire, 40, 4, 3, 1.5f, "", effect(EffectType.Ignite, 5, 2));
        add<CircleCollider2D>(combustion.gameObject).radius = 0.45f;
        // The three edges are turned 0, 120 and 240 degrees and pushed 0.29 from the centre along
        // their turned downward direction. The first sits at (0, -0.29) and the second at about
        // (0.25, 0.15). That distance is close to 0.289, the inradius of a triangle with side 1,
        // which puts the edges at its side midpoints.
        for (int i = 0; i < 3; i++)
        {
            ParticleSystem edge = particles("Edge", combustion, 0, 0);
            edge.transform.localRotation = Quaternion.Euler(0, 0, 120 * i);
            edge.transform.localPosition = edge.transform.localRotation * new Vector3(0, -0.29f);
            add<ParticleNormaliseTriangle>(edge.gameObject).edgeCenter = combustion;
        }
        fireDecals<BackgroundDecalManagerFireLine>(combustion, "Fire Line");

        Transform implosion = spell<SplashZoneSpell>("Spells/Circle/Implosion", DamageType.Fire, 20, 5, 3, 2, "\nDraws enemies to its centre.", effect(EffectType.Splash, 2, 0));
        // Direction -1 is set on the root's SplashZoneSpell; the description above pairs this
        // spell with drawing enemies to its centre.
        implosion.parent.GetComponent<SplashZoneSpell>().direction = -1;
        add<CircleCollider2D>(implosion.gameObject).radius = 0.5f;
        fireDecals<BackgroundDecalManagerFireCircle>(implosion, "Fire Circle");

        Transform firePath = spell<AreaSpell>("Spells/Zed/Fire Path", DamageType.Fire, 25, 4, 2, 2, "", effect(EffectType.Ignite, 5, 2));
        add<BoxCollider2D>(firePath.gameObject);
        fireDecals<BackgroundDecalManagerFireLine>(firePath, "Fire Path");

        foreach (var (name, description) in new[] { ("Wooden Staff", "A plain staff of oak."), ("Crystal Staff", "A staff crowned with a crystal.") })
        {
            GameObject staff = make(name);
            add<Animator>(staff);
            sprite<SpriteRenderer>(staff);
            add<StaffDescriptor>(staff).description = description;
            Resources.Add("Staves/" + name, staff);
        }

        // The button's click is routed to the ContainerGUI on the same object, and the Label text
        // is left empty here.
        GameObject container = make("Container");
        add<Image>(container);
        add<Text>("Label", container.transform);
        add<Button>(container).onClick.AddListener(add<ContainerGUI>(container).onClick);
        Resources.Add("Prefabs/Container", container);

        GameObject ground = make("Ground");
        ground.transform.localScale = new Vector3(2, 2, 1);
        sprite<SpriteRenderer>(ground);
        Resources.Add("Prefabs/Ground", ground);

        GameObject ghost = make("Ghost");
        ghost.tag = "Enemy";
        add<CircleCollider2D>(ghost).radius = 0.4f;
        Ghost stats = add<Ghost>(ghost);
        stats.maxHealth = 100;
        stats.rezistance = RezistanceType.Earth;
        stats.armour = ArmourType.Light;
        stats.score = 10;
        stats.shieldDamage = 1;
        stats.movement = add<GhostMovement>(ghost);
        stats.movement.speed = 1;
        stats.visuals = add<GhostVisuals>(ghost);
        // The ghost's Animator carries three clips. Damage fades damageColorIntensity from 1 to 0
        // over 0.3 s. Attack sends triggerDamage at 0.5 s and Destroy at 1 s. Death raises the
        // GhostVisuals cutout from 0 to 1 over 1 s and sends Destroy at 1 s. It also drives every
        // Collider2D's enabled from a curve that stays at 0, which the Animator turns into false
        // because the value is below 0.5.
        stats.damageAnimator = add<Animator>(ghost);
        stats.damageAnimator.AddCurve("Damage", typeof(Ghost), "damageColorIntensity", new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.3f, 0)));
        stats.damageAnimator.AddEvent("Attack", 0.5f, "triggerDamage");
        stats.damageAnimator.AddEvent("Attack", 1, "Destroy");
        stats.damageAnimator.AddCurve("Death", typeof(GhostVisuals), "cutout", new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1)));
        stats.damageAnimator.AddCurve("Death", typeof(Collider2D), "enabled", new AnimationCurve(new Keyframe(0, 0)));
        stats.damageAnimator.AddEvent("Death", 1, "Destroy");
        // Body and Hands sit under one shared Pivot, which is also handed to GhostVisuals.
        Transform pivot = make("Pivot", ghost.transform).transform;
        foreach (string part in new[] { "Body", "Hands" })
        {
            VisualComponentController controller = add<VisualComponentController>(part, pivot);
            sprite<SpriteRenderer>(controller.gameObject);
            add<Animator>(controller.gameObject);
            controller.delayMin = 1;
            controller.delayMax = 3;
        }
        // The health bar floats 0.6 above the ghost, and screen reads ghost health from its
        // material.
        stats.healthBar = sprite<MeshRenderer>(make("Health Bar", ghost.transform, 0, 0.6f));
        stats.healthBarForeground = sprite<MeshRenderer>(make("Foreground", stats.healthBar.transform));
        stats.visuals.baseMaterial = blank;
        stats.visuals.pivot = pivot;
        stats.visuals.igniteEffectParticles = new[] { particles("Ignite", ghost.transform, 0, 0) };
        // Dust and splash share one empty array, so the ghost has no particles for those effects.
        stats.visuals.dustEffectParticles = stats.visuals.splashEffectParticles = new ParticleSystem[0];
        Resources.Add("Prefabs/Ghost", ghost);
    }

    static void buildMenu()
    {
        // Set before anything else so screen uses the library layout for this scene.
        scene = 0;
        mainCamera();
        button("Start", null, 0, 100, add<GameStart>("Game Start").StartGame);

        SelectionMenu menu = add<SelectionMenu>("Library");
        Transform library = menu.transform;
        // Library and Back show and hide the SelectionMenu, which is hidden once it has been set
        // up.
        button("Library", null, 0, -100, () => menu.setActive(true));
        button("Back", library, 600, 350, () => menu.setActive(false));
        menu.coloredSprites = new[] { add<Image>("Frame", library) };
        menu.descriptionMask = make("Description Mask", library).transform;
        menu.displayMask = make("Display Mask", library).transform;
        menu.descriptionTabsContainer = make("Description Tabs", library);
        menu.displayTabsContainer = make("Display Tabs", library);
        foreach (ShapeType type in Enum.GetValues(typeof(ShapeType)))
        {
            DescriptionTab tab = null;
            // tab is declared null before the lambda so the listener captures the variable and
            // sees the component this same statement assigns. Because tab is declared inside the
            // loop, each button keeps its own tab. Buttons step down 120 from y 250 by enum value,
            // so value 1 sits at 130.
            tab = add<DescriptionTab>(button(type.ToString(), menu.descriptionTabsContainer.transform, -700, 250 - 120 * (int)type, () => menu.selectDescriptionTab(tab)));
            tab.coloredSprite = tab.GetComponent<Image>();
            tab.shape = new Shape { type = type, center = new Vector3(3, -1, -5), orientation = 1, range = 2 };
        }

        DisplayTabSpells spells = null;
        // Same capture pattern as the description tabs.
        spells = add<DisplayTabSpells>(button("Spells", menu.displayTabsContainer.transform, -400, 350, () => menu.selectDisplayTab(spells)));
        spells.color = new Color(0.9f, 0.6f, 0.3f);
        spells.display = make("Spells Display", library);
        spells.containerHolder = make("Containers", spells.display.transform).transform;
        spells.highlight = make("Highlight", spells.display.transform).transform;
        spells.selection = make("Selection", spells.display.transform).transform;
        spells.detailsText = add<Text>("Details", spells.display.transform);
        spells.containerPrefab = Resources.Load<GameObject>("Prefabs/Container");

        DisplayTabStaves staves = null;
        staves = add<DisplayTabStaves>(button("Staves", menu.displayTabsContainer.transform, -100, 350, () => menu.selectDisplayTab(staves)));
        staves.color = staves.containerColor = new Color(0.5f, 0.7f, 0.9f);
        staves.display = make("Staves Display", library);
        staves.containerHolder = make("Containers", staves.display.transform).transform;
        staves.highlight = make("Highlight", staves.display.transform).transform;
        staves.selection = make("Selection", staves.display.transform).transform;
        staves.detailsText = add<Text>("Details", staves.display.transform);
        staves.containerPrefab = spells.containerPrefab;
        staves.staffScale = new Vector3(2, 2, 1);
        foreach (DisplayTab tab in new DisplayTab[] { spells, staves })
            tab.coloredSprite = tab.GetComponent<Image>();
        // Hidden after setup; only the Library button's listener shows it again.
        menu.gameObject.SetActive(false);

        Scroll scroll = add<Scroll>("Scroll");
        scroll.particleSys = particles("Runes", scroll.transform, 0, 0);
        scroll.particleSys.gameObject.SetActive(false);
        scroll.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0.4f, 0.2f), 0), new GradientColorKey(new Color(0.3f, 0.5f, 1), 0.5f), new GradientColorKey(new Color(1, 0.4f, 0.2f), 1) } };
        scroll.loopTime = 4;

        PointerParticles pointer = add<PointerParticles>("Pointer");
        pointer.zAxis = -5;
        pointer.effects = new[] { particles("Sparks", pointer.transform, 0, 0) };
        pointer.effects[0].main.playOnAwake = false;
    }

    static void buildGame()
    {
        // Set first so screen uses the game layout for this scene.
        scene = 1;
        GameObject eye = mainCamera();
        add<AspectScaler>(eye);
        add<ViewportScaler>(eye);
        add<ReplacementShader>(eye).replacementShader = Shader.Find("Hidden/Ghost Outline");
        BackgroundAfterEffect afterEffect = add<BackgroundAfterEffect>("Background Camera", eye.transform);
        afterEffect.gameObject.tag = "BackgroundAfterEffects";
        add<Camera>(afterEffect.gameObject);
        afterEffect.material = blank;
        afterEffect.textureRefreshInterval = 0.1f;
        afterEffect.downScaleFactor = 3;
        TextureFillerFire fire = add<TextureFillerFire>(afterEffect.gameObject);
        fire.heightProcent = 0.02f;
        fire.intensityOverLifetime = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));

        InputManager input = add<InputManager>("Input");
        input.sqrCosLineBreak = 0.75f;
        input.sqrIgnoreLine = 4;
        // The four wizards stand at x 7.2, 2.2 units apart from y 3.4 down to -3.4, in the order
        // Line, Triangle, Circle, Zed. The casts below depend on that order, so indexes 1 to 3
        // must stay Triangle, Circle and Zed.
        input.shapeRecognitionArray = new ShapeRecognition[] { wizard<ShapeRecognitionLine>(ShapeType.Line, 3.4f),
            wizard<ShapeRecognitionTriangle>(ShapeType.Triangle, 1.2f), wizard<ShapeRecognitionCircle>(ShapeType.Circle, -1.2f), wizard<ShapeRecognitionZed>(ShapeType.Zed, -3.4f) };
        ((ShapeRecognitionTriangle)input.shapeRecognitionArray[1]).sqrLengthCoef = 0.05f;
        ((ShapeRecognitionCircle)input.shapeRecognitionArray[2]).sqrLengthCoef = 0.02f;
        ((ShapeRecognitionZed)input.shapeRecognitionArray[3]).lengthThresholdMin = 0.4f;
        ((ShapeRecognitionZed)input.shapeRecognitionArray[3]).lengthThresholdMax = 1.2f;

        EnemySpawn spawn = add<EnemySpawn>("Enemy Spawn");
        spawn.enemy = Resources.Load<GameObject>("Prefabs/Ghost");
        spawn.maxDelay = 4;

        // The shield stands at x 6, left of the wizards at 7.2, and its collider, 9 units tall,
        // covers the full visible height.
        Shield shield = add<Shield>("Shield", null, 6, 0);
        shield.gameObject.tag = "Shield";
        add<BoxCollider2D>(shield.gameObject).size = new Vector2(0.5f, 9);
        sprite<SpriteRenderer>(shield.gameObject);
        add<Animator>(shield.gameObject);
        shield.maxHealth = 5;
        shield.livesText = add<Text>("Lives");
        shield.defeatScreen = make("Defeat Screen");
        add<Text>(shield.defeatScreen).text = "Defeat";
        // The defeat screen starts hidden, and screen adds DEFEAT once it is active.
        shield.defeatScreen.SetActive(false);
        shield.cracksOverLife = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 0));
        shield.shieldAlpha = 0.6f;
        shield.waveOffset = 0.1f;

        Score score = add<Score>("Score");
        score.gameObject.tag = "Score";
        add<Text>(score.gameObject);

        // The environment sits at z 5, farther from the camera at -10 than objects at z 0, with
        // bounds x -8 to 8, y -4.5 to 4.5 and three blank sprites.
        EnvironmentPopulation environment = add<EnvironmentPopulation>(make("Environment", null, 0, 0, 5));
        environment.environmentBlock = Resources.Load<GameObject>("Prefabs/Ground");
        environment.spriteList = new[] { new Sprite(), new Sprite(), new Sprite() };
        environment.minX = -8;
        environment.maxX = 8;
        environment.minY = -4.5f;
        environment.maxY = 4.5f;
    }

    /// <summary>
    /// Builds a wizard on a ShapeRecognition object named after its shape, such as "Line Wizard",
    /// which is the name screen prints. The cooldown bar below it carries the MeshRenderer whose
    /// material screen reads and the Animator whose Ready flag screen reads.
    /// </summary>
    static T wizard<T>(ShapeType type, float y) where T : ShapeRecognition
    {
        T recogniser = add<T>(type + " Wizard", null, 7.2f, y);
        recogniser.shapeType = type;
        Wizard wizard = add<Wizard>(recogniser.gameObject);
        wizard.wizardAnimator = add<Animator>(recogniser.gameObject);
        wizard.staffHand = make("Staff Hand", recogniser.transform, -0.3f, 0.2f).transform;
        wizard.coloredSprites = new[] { sprite<SpriteRenderer>(make("Robe", recogniser.transform)) };
        wizard.cooldownBar = make("Cooldown Bar", recogniser.transform, 0, -0.7f);
        sprite<MeshRenderer>(wizard.cooldownBar);
        add<Animator>(wizard.cooldownBar);
        add<BarColor>(wizard.cooldownBar).color = new Color(0.4f, 0.8f, 1);
        return recogniser;
    }
}
