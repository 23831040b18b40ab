/*
 * Lists every available statue in a window. Open rebuilds the grid by cloning a template
 * StatueInfoGroup once per statue type from FighterManager, then raises OnInitialize. Close
 * destroys the clones. statueCategories holds the clones so that FindGroup can look one up by
 * statue id and ClearStatues can remove them all.
 */
using System.Collections.Generic;
using UnityEngine;

public class StatueInventoryWindow : FENLAREXWindow
{
    public StatueInfoGroup defaultStatueGroup;
    public RectTransform   grid;

    private List<StatueInfoGroup> statueCategories;

    public delegate void InitializedHandler();

    public event InitializedHandler OnInitialize;

    private bool alreadyTracked;

    public override void Open()
    {
        base.Open();

        // Reopening clears the previous clones first, so the grid never holds two sets of cards.
        if (this.statueCategories != null)
        {
            this.ClearStatues();
        }
        else
        {
            this.statueCategories = new List<StatueInfoGroup>();
        }

        if (!this.alreadyTracked)
        {
            this.alreadyTracked = true;
        }

        // The template is switched on only while cloning so each copy starts active, then switched
        // off again so the template itself never shows in the grid.
        this.defaultStatueGroup.gameObject.SetActive(true);

        // Fill Grid with Statues
        foreach (StatueSO statue in FighterManager.Instance.statueTypesAvailables)
        {
            StatueInfoGroup statueGroup = Object.Instantiate(this.defaultStatueGroup);
            statueGroup.transform.SetParent(this.grid, false);
            statueGroup.Initialize(statue);
            this.statueCategories.Add(statueGroup);
        }

        this.defaultStatueGroup.gameObject.SetActive(false);

        // Raised after all cards exist, so listeners can already use FindGroup.
        if (this.OnInitialize != null)
        {
            this.OnInitialize();
        }
    }

    public StatueInfoGroup FindGroup(string _statueId)
    {
        // Returns null when no card has that id. The list is created only by Open, so calling this
        // before the first Open throws.
        return this.statueCategories.Find(x => x.GetStatue().id == _statueId);
    }

    public override void Close(bool _withAnimation)
    {
        base.Close(_withAnimation);

        this.alreadyTracked = false;

        this.ClearStatues();
    }

    private void ClearStatues()
    {
        if (this.statueCategories != null)
        {
            foreach (StatueInfoGroup statueInfoGroup in this.statueCategories)
            {
                // Entries whose objects were already destroyed compare equal to null under Unity's
                // equality overload and are skipped.
                if (statueInfoGroup == null)
                {
                    continue;
                }

                statueInfoGroup.Close();
                Destroy(statueInfoGroup.gameObject);
            }

            this.statueCategories.Clear();
        }
    }
}
