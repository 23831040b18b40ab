/*
 * Lists equipment as clickable cells cloned from a template and lets the player pick up to four of
 * them in order, numbering each pick. Open adds cells only for items that are not already shown,
 * so repeated opens add to the grid until CleanGrid destroys the clones and clears the selection.
 * Cells call OnSelectedItemClick, which toggles an item in two lists kept in step. The back button
 * hands the selected data to the forge window and closes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class FENLAREXForgeItemForgedWindow : FENLAREXWindow
{
    public FENLAREXForgeItemForged template;
    public RebornButton backButton;
    public RebornButton closeAllButton;
    FENLAREXForgeWindow forgeWindow;
    /// <summary>
    /// Cell objects created by Open; CleanGrid destroys them.
    /// </summary>
    public List<GameObject> garbage = new List<GameObject>();
    public List<EquipableItemData> selectedItems = new List<EquipableItemData>();
    /// <summary>
    /// Kept in the same order as selectedItems, so the cell at index i shows the number i+1.
    /// </summary>
    private List<FENLAREXForgeItemForged> selectedItemsForged = new List<FENLAREXForgeItemForged>();

    /// <summary>
    /// Items that already have a cell; checking it stops a reopen from creating duplicate cells.
    /// </summary>
    private List<EquipableItemData> itemsInstatiate = new List<EquipableItemData>();


    public void Open(List<EquipableItemData> _items, FENLAREXForgeWindow _source, EquipableItemData _mainItem)
    {
        base.Open();
        backButton.OnClickEvent += OnBackButtonClickedHandler;
        closeAllButton.OnClickEvent += OnCloseAllClickHadler;
        forgeWindow = _source;
        
        for (int i = 0; i < _items.Count; i++)
        {
            if (!itemsInstatiate.Contains(_items[i]))
            {
                // The template is enabled only while cloning so each clone starts active, then it
                // is hidden again.
                template.gameObject.SetActive(true);

                FENLAREXForgeItemForged item = GameObject.Instantiate(template);
                item.transform.SetParent(template.transform.parent, false);
                // The main item is shown but cannot be clicked, so it can never enter the
                // selection.
                if (_items[i] == _mainItem)
                {
                    item.Initialize(_items[i], this, false);
                }
                else
                {
                    item.Initialize(_items[i], this,  true);
                }
       
                template.gameObject.SetActive(false);
                garbage.Add(item.gameObject);
                itemsInstatiate.Add(_items[i]);
            }
        }
    }

    public override void Close(bool _withAnimation = true)
    {
        base.Close(_withAnimation);

        backButton.OnClickEvent -= OnBackButtonClickedHandler;
        closeAllButton.OnClickEvent -= OnCloseAllClickHadler;

      
    }

    public void OnSelectedItemClick(FENLAREXForgeItemForged _item, EquipableItemData _itemData)
    {
        // Below four picks a click toggles the item; at four a click can only deselect. For
        // example, with A, B, C and D picked, clicking E does nothing and clicking B removes it.
        if (selectedItems.Count < 4)
        {
            {
                if (!selectedItems.Contains(_itemData))
                {
                    selectedItems.Add(_itemData);
                    selectedItemsForged.Add(_item);
                    // The label shows the pick order, which is the new count.
                    _item.selectedText.text = selectedItems.Count.ToString();
                    _item.selected.SetActive(true);
                    
                }
                else
                {
                    RemoveForgeItemFromList(_item, _itemData);
                }
            }
        }
        else
        {
            if (selectedItems.Contains(_itemData))
            {
                RemoveForgeItemFromList(_item, _itemData);
            }
        }
    }

    public void RemoveForgeItemFromList(FENLAREXForgeItemForged _item, EquipableItemData _itemData)
    {
        selectedItemsForged.Remove(_item);
        selectedItems.Remove(_itemData);
        _item.selected.SetActive(false);

        // Renumbers the remaining picks; for example, removing the first of picks 1, 2 and 3
        // relabels the others 1 and 2.
        for (int i = 0; i < selectedItemsForged.Count; i++)
        {
            selectedItemsForged[i].selectedText.text = (i + 1).ToString();
        }
    }

    public void OnBackButtonClickedHandler(GameObject _target)
    {
        forgeWindow.SetForgedItems(selectedItems);
        Close(true);
    }

    public void OnCloseAllClickHadler(GameObject _target)
    {
        FENLAREXWindow.CloseAll();
    }

    public void CleanGrid()
    {
        selectedItems.Clear();
        selectedItemsForged.Clear();
        itemsInstatiate.Clear();
        // Clearing itemsInstatiate above lets the next Open build cells for every item again.
        for (int i = 0; i < garbage.Count; i++)
        {
            Destroy(garbage[i].gameObject);
        }
        garbage.Clear();
    }
}
