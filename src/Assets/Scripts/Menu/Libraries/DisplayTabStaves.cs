/*
 * Shows every staff as a slot in a three-column grid, built on the first enable and kept by staff
 * name. On a tab change it marks and previews the staff active for that shape. A first click
 * previews a slot; a second click on the same slot stores it as the active staff.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayTabStaves : DisplayTab, ContainerManager
{
    public Color containerColor;
    public GameObject containerPrefab;
    public Transform containerHolder;
    public Transform highlight, selection;
    public Text detailsText;
    public Vector3 staffScale;

    DescriptionTab currentTab;
    ContainerGUI activeContainer;
    GameObject instantiatedStaff;

    private float startX = -470f, startY = 70f, offsetX = 300f, offsetY = -120f;
    private Dictionary<string, ContainerGUI> containerDict = new Dictionary<string, ContainerGUI>();

    public override void enableDisplay()
    {
        base.enableDisplay();
        // Slots are built only while the dictionary is empty, so later enables reuse them.
        // Dictionary.Add throws on a repeated staff name.
        if (containerDict.Count == 0)
        {
            int i = 0;
            Vector3 position;
            foreach (GameObject staff in ResourceManager.getAllStaves())
            {
                // Placement is row-major. For example, i = 4 is column 1, row 1, giving (-170,
                // -50).
                position = new Vector3(startX + offsetX * (i % 3), startY + offsetY * (i / 3));
                i++;
                ContainerGUI con = Instantiate(containerPrefab, position, Quaternion.identity).GetComponent<ContainerGUI>();
                con.transform.SetParent(containerHolder, false);
                con.Color = containerColor;
                con.ContainedObject = staff;
                con.Manager = this;
                containerDict.Add(staff.name, con);
            }
        }
    }

    public override void disableDisplay()
    {
        base.disableDisplay();
        if (instantiatedStaff)
            Destroy(instantiatedStaff);
        // Destroy is deferred, so the reference is cleared explicitly.
        instantiatedStaff = null;
    }

    public override void notifyDescriptionChange(DescriptionTab tab)
    {
        currentTab = tab;
        string activeStaff = ResourceManager.getActiveStaff(tab.shape.type).name;

        // The indexer throws unless enableDisplay has already built a slot for this staff name.
        ContainerGUI container = containerDict[activeStaff];
        selection.position = container.transform.position;
        // Clearing activeContainer forces the call below into its preview branch, even when this
        // slot was already active.
        activeContainer = null;
        onContainerClick(container);
    }

    public void onContainerClick(ContainerGUI container)
    {
        if (container == activeContainer)
        {
            selection.position = container.transform.position;
            ResourceManager.setActiveStaff(currentTab.shape.type, container.ContainedObject.name);
        }
        else
        {
            highlight.position = container.transform.position;
            if (instantiatedStaff)
                Destroy(instantiatedStaff);
            // The preview sits at the origin, rotated -30 degrees about z and scaled to
            // staffScale.
            instantiatedStaff = Instantiate(container.ContainedObject, Vector3.zero, Quaternion.Euler(0f, 0f, -30f));
            instantiatedStaff.transform.localScale = staffScale;
            StaffDescriptor descriptor = instantiatedStaff.GetComponent<StaffDescriptor>();
            detailsText.text = descriptor.description;
        }
        activeContainer = container;
    }
}
