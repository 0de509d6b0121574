/*
 * A click target that changes the scene once the player uses the right item, or on any click if no
 * item is required. OnMouseUp ignores the click when it is over UI, when the component is
 * disabled, or when a collectible item is selected whose slot count is below its full count.
 * Otherwise, if the selected icon matches, it toggles the listed objects, consumes the selected
 * item, plays the sound and invokes the callback.
 */
using UnityEngine;

public class InteractiveZone : MonoBehaviour {

    public BoxCollider2D mask;

    public InventoryItem requiredItem;

    public GameObject[] toEnable;
    public GameObject[] toDisable;

    public AudioClip sound;

    [SerializeField]
    private MethodCallback OnZoneClicked;

    private BoxCollider2D coll;
    private GameController _gameController;

	// Use this for initialization
	void Start () {
        _gameController = FindObjectOfType<GameController>();

        // If the object has no collider of its own, one is built from the mask and the mask is
        // hidden.
        coll = gameObject.GetComponent<BoxCollider2D>();        
            if (coll == null)       
                CreateCollider();       
        
    }

    private void CreateCollider()
    {
        BoxCollider2D coll = gameObject.AddComponent<BoxCollider2D>();
        coll.size = mask.size;
        // The offset is the mask's position in this object's local space, so the new collider sits
        // over the mask area.
        coll.offset = transform.InverseTransformPoint(mask.transform.position);

        mask.gameObject.SetActive(false);            
    }


	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnMouseUp()
    {
        if (UIClick.IsPointerOverUIObject())
            return;

       
        if (!enabled)
            return;
        if (_gameController.selectedItem != null && _gameController.selectedItem.collectible)
            if (_gameController.selectedItem.fullCount != _gameController.inventoryController.GetSelectedSlot().itemCount)
            return;
        if (requiredItem == null || _gameController.selectedItemIcon == requiredItem.InventoryIcon)
        {
            foreach(var obj in toEnable)
            {
                obj.SetActive(true);
            }
            foreach (var obj in toDisable)
            {
                obj.SetActive(false);
            }

            // With no mask, the zone deactivates after use and so can only be triggered once.
            if (mask == null)
                gameObject.SetActive(false);
            if (requiredItem != null)
                _gameController.inventoryController.UseSelectedItemInSlot();

            if (sound != null)
                Singleton<SoundPull>.Instance.PlaySound(sound);


            if(OnZoneClicked.method != null)
                OnZoneClicked.method.Invoke();
        }         
    }
}
