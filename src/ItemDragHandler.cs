/*
 * Lets an inventory item be dragged with the mouse. Start records the item's resting position and
 * the canvas InventorySystem; OnEndDrag needs that InventorySystem, so Start must run before any
 * drop. Starting a drag refreshes item info and reorders the slot panels through GUI_Manager by
 * slot number, so one panel draws above the others. Ending a drag hit-tests the pointer. If the
 * pointer is over a "slot" object, the dragged item and that slot's first child go to
 * Inventaränderung. The item then snaps back to its recorded position.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ItemDragHandler : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    public Vector3 ürsprungsposition;
    RaycastHit2D hit;

    InventorySystem inventorysystem;

    public void OnBeginDrag(PointerEventData eventData)
    {
        GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().InfosItem();

        int item = GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().getSlotInInventorySystem();
        // Slot numbers of 0 or below leave the panel order unchanged.
        if (item > 0)
        {
            // Ranges: 1–7 and 16–35 put the left panel on top, 8–15 the right panel, 36 and up the
            // bag panel. For example, slot 20 sets left to 4, right to 3 and bag to 2. In Unity,
            // higher sibling indices render above lower ones.
            if (item < 8)
            {
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexLeftSlots(4);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexRightSlots(3);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexBagbackSlots(2);
            }
            else if (item >= 8 && item < 16)
            {
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexRightSlots(4);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexLeftSlots(3);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexBagbackSlots(2);
            }
            else if (item >= 16 && item < 36)
            {
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexLeftSlots(4);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexRightSlots(3);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexBagbackSlots(2);
            }
            else if (item >= 36)
            {
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexBagbackSlots(4);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexLeftSlots(3);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexRightSlots(2);
            }
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = Input.mousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // A zero direction turns the raycast into a point query at the pointer position.
        RaycastHit2D hit = Physics2D.Raycast(Input.mousePosition, Vector2.zero);

        if (hit.collider != null)
        {
            Debug.Log("hit = " + hit.collider.gameObject.name);
            if (hit.collider.gameObject.CompareTag("slot"))
            {
                // Every target slot needs at least one child, or GetChild(0) throws.
                inventorysystem.Inventaränderung(this.gameObject, hit.collider.gameObject.transform.GetChild(0).gameObject);
            }
        }

        // The snap-back happens whether or not a slot was hit.
        this.transform.localPosition = ürsprungsposition;

        int item = GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>().getSlotInInventorySystem();
        // After the drop only the bag ordering is reapplied; other ranges keep the order set when
        // the drag began.
        if (item > 0)
        {
            if (item >= 36)
            {
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexBagbackSlots(4);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexLeftSlots(3);
                GameObject.FindGameObjectWithTag("Spieler").GetComponent<GUI_Manager>().setSiblingIndexRightSlots(2);
            }
        }
    }


    void Start()
    {
        ürsprungsposition = this.GetComponent<RectTransform>().localPosition;

        // Cached here for use in OnEndDrag.
        inventorysystem = GameObject.FindGameObjectWithTag("canvas").GetComponent<InventorySystem>();
    }

    void Update()
    {
    }
}
