/*
 * Lists the spells for the current tab's shape as slots in three columns by damage type. It
 * previews the highlighted spell by instantiating it and recasting it on a timer. A first click on
 * a slot highlights and previews it; clicking the same slot again stores it as the active spell
 * and moves the selection marker. Clicks read currentTab, so notifyDescriptionChange must run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayTabSpells : DisplayTab, ContainerManager
{
    public GameObject containerPrefab;
    public Transform containerHolder;
    public Transform highlight, selection;
    public Text detailsText;

    DescriptionTab currentTab;
    ContainerGUI activeContainer;
    Spell instantiatedSpell;

    float animationLoop, nextAnimation;
    private float[] positionX = { -470f, -170f, 130f };
    private float offsetY = -120f;
    /// <summary>
    /// Tints per damage type, indexed the same way as positionX.
    /// </summary>
    private Color[] containerColor = { new Color(1, 0.5f, 0.5f), new Color(0.5f, 1, 0.5f), new Color(0.5f, 0.5f, 1) };

    public override void disableDisplay()
    {
        base.disableDisplay();
        if(instantiatedSpell)
            Destroy(instantiatedSpell.gameObject);
        // With no active slot, the next click on any slot previews it rather than committing it.
        activeContainer = null;
    }

    public override void notifyDescriptionChange(DescriptionTab tab)
    {
        currentTab = tab;
        foreach(Transform t in containerHolder)
        {
            // Unity defers Destroy to the end of the frame, so the old slots still exist while the
            // new ones are built.
            Destroy(t.gameObject);
        }

        string activeSpell = ResourceManager.getActiveSpell(tab.shape.type).name;
        int index;
        Vector3 position;
        // Per-column running y positions: every column starts at 70 and drops 120 per spell.
        float[] offsetYs = { 70f, 70f, 70f };

        foreach (GameObject spell in ResourceManager.getAllSpells(tab.shape.type))
        {
            index = (int)spell.GetComponent<Spell>().spellData.damageType;
            position = new Vector3(positionX[index], offsetYs[index]);
            // For example, the first two spells of damage type 1 land at (-170, 70) and (-170,
            // -50).
            offsetYs[index] += offsetY;
            ContainerGUI con = Instantiate(containerPrefab, position, Quaternion.identity).GetComponent<ContainerGUI>();
            con.transform.SetParent(containerHolder, false);
            con.Color = containerColor[index];
            con.ContainedObject = spell;
            con.Manager = this;
            
            if(spell.name == activeSpell)
            {
                selection.position = con.transform.position;
                // The new slot differs from activeContainer, so this call takes the preview
                // branch. Afterwards, one more click on the slot confirms it.
                onContainerClick(con);
            }
        }
    }

    public void onContainerClick(ContainerGUI container)
    {
        // A second click on the already highlighted slot commits it as the active spell for this
        // shape.
        if (container == activeContainer)
        {
            selection.position = container.transform.position;
            ResourceManager.setActiveSpell(currentTab.shape.type, container.ContainedObject.name);
        }
        else
        {
            highlight.position = container.transform.position;
            if(instantiatedSpell)
                Destroy(instantiatedSpell.gameObject);
            instantiatedSpell = Instantiate(container.ContainedObject).GetComponent<Spell>();
            instantiatedSpell.instantCast(currentTab.shape);
            SpellDescriptor descriptor = instantiatedSpell.GetComponent<SpellDescriptor>();
            detailsText.text = descriptor.getDescription();
            animationLoop = descriptor.animationLoop;
            nextAnimation = Time.time + animationLoop;
        }
        activeContainer = container;
    }

    void Update()
    {
        if (instantiatedSpell == null)
            return;

        // Recasts the preview every animationLoop seconds, timed from the previous recast.
        if(Time.time > nextAnimation)
        {
            nextAnimation = Time.time + animationLoop;
            instantiatedSpell.instantCast(currentTab.shape);
        }
    }

}
