/*
 * Links two rows of tabs. Picking a display tab recolours the description tabs and coloredSprites,
 * moves the enabled display to that tab and hands it the current description tab. Picking a
 * description tab hands that tab to the current display tab. Each chosen tab is brought to the
 * front and its mask moved onto it. setActive fills the tab arrays on the first activation, so it
 * must be called with true before either select method.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectionMenu : MonoBehaviour
{
    public Image[] coloredSprites;
    public GameObject descriptionTabsContainer;
    public GameObject displayTabsContainer;
    public Transform descriptionMask;
    public Transform displayMask;

    DescriptionTab[] descriptionTabs;
    DisplayTab[] displayTabs;

    DescriptionTab currentDescriptionTab;
    DisplayTab currentDisplayTab;

    public void selectDescriptionTab(DescriptionTab descriptionTab)
    {
        // In UI ordering the last sibling draws on top, so the chosen tab appears above the
        // others.
        descriptionTab.transform.SetAsLastSibling();
        currentDisplayTab.notifyDescriptionChange(descriptionTab);

        foreach(DescriptionTab currentTab in descriptionTabs)
            currentTab.notifyChange();

        descriptionMask.position = descriptionTab.transform.position;
        currentDescriptionTab = descriptionTab;
    }

    public void selectDisplayTab(DisplayTab displayTab)
    {
        displayTab.transform.SetAsLastSibling();

        foreach(DescriptionTab currentTab in descriptionTabs)
            currentTab.setColor(displayTab.color);

        foreach(Image image in coloredSprites)
            image.color = displayTab.color;

        // The previous display is disabled before the new one is enabled, so on the first
        // activation, when both are the same tab, that tab ends up enabled.
        currentDisplayTab.disableDisplay();
        displayTab.enableDisplay();
        displayTab.notifyDescriptionChange(currentDescriptionTab);

        displayMask.position = displayTab.transform.position;
        currentDisplayTab = displayTab;
    }

    public void setActive(bool active)
    {
        gameObject.SetActive(active);
        
        if(!active)
        {
            foreach(DisplayTab tab in displayTabs)
                tab.disableDisplay();
        }
        else
        {
            // currentDisplayTab is null only before the first activation, so ResourceManager
            // initialisation and the tab lookup run once.
            if(currentDisplayTab == null)
            {
                ResourceManager.Init();

                descriptionTabs = descriptionTabsContainer.GetComponentsInChildren<DescriptionTab>();
                displayTabs = displayTabsContainer.GetComponentsInChildren<DisplayTab>();

                // The last tab found in each container is the first selection, so each container
                // needs at least one tab.
                currentDescriptionTab = descriptionTabs[descriptionTabs.Length - 1];
                currentDisplayTab = displayTabs[displayTabs.Length - 1];

                // All displays start disabled so that selectDisplayTab below enables only the
                // chosen one.
                foreach(DisplayTab tab in displayTabs)
                    tab.disableDisplay();
            }

        // Runs on every activation and restores the colours and the enabled display that
        // deactivation turned off.
        selectDisplayTab(currentDisplayTab);
        }
    }
}
