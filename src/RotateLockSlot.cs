/*
 * One rotatable lock slot. Clicks go to the controller, Rotate shifts sprites around the circle
 * renderers, and GetSprite and SetSprite read or write the slot's own SpriteRenderer.
 */
using UnityEngine;
using System.Collections.Generic;

public class RotateLockSlot : MonoBehaviour {

    private SpriteRenderer sr;
    public List<SpriteRenderer> circle = new List<SpriteRenderer>();

    public BoxCollider2D mask;

    [HideInInspector]
	public RotateLockController controller;

    /// <summary>
    /// If the slot has no BoxCollider2D, builds one with the mask's size, offset to the mask's
    /// position in local space, and then hides the mask. If a collider already exists, it is kept
    /// and the mask stays active.
    /// </summary>
    private void CreateCollider()
    {
        BoxCollider2D col = gameObject.GetComponent<BoxCollider2D>();
        if (col == null)
        {
            col = gameObject.AddComponent<BoxCollider2D>();
            col.size = mask.size;
            col.offset = transform.InverseTransformPoint(mask.transform.position);
            mask.gameObject.SetActive(false);
        }
    }

    public Sprite GetSprite()
    {
        return sr.sprite;
    }

    public void SetSprite(Sprite sprite)
    {
        sr.sprite = sprite;
    }
	// Use this for initialization
	void Start () {
        // The collider is set up before sr is fetched. GetSprite and SetSprite need sr, so they
        // work only after Start.
        CreateCollider();
        sr = GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void Update () {
       
    }

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        controller.OnSlotClicked(this);
    }

    public void Rotate()
    {
        // Shifts each sprite one place toward index 0 and moves the first one to the end. For
        // example, A, B, C becomes B, C, A.
        Sprite tempSprite = circle[0].sprite;
        for (int i = 0; i < circle.Count - 1; i++)
        {
            circle[i].sprite = circle[i + 1].sprite;
        }
        circle[circle.Count - 1].sprite = tempSprite;
    }
}
