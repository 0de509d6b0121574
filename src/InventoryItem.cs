/*
 * A pick-up object in the scene. Awake makes sure the object has a click collider, building one
 * from mask if needed, and caches the GameController and its inventory. A click that is not over
 * UI collects the item when no item is required, or when the held icon matches requiredItem, which
 * is consumed first. The item goes to the single-slot or stacking path depending on collectible,
 * and then the sound and the OnItemCollected callback run.
 */
using UnityEngine;

public class InventoryItem : MonoBehaviour {

    public bool collectible;

    /// <summary>
    /// When set, inserting the item selects its slot at once.
    /// </summary>
    public bool getSelected;

    public Sprite InventoryIcon;

    public BoxCollider2D mask;
    /// <summary>
    /// The number of pieces that completes a collectible stack, shown as for example 2/3. Ordinary
    /// items use 1.
    /// </summary>
    public int fullCount = 1;

    public InventoryItem requiredItem;

    public GameObject[] toEnable;
    public GameObject[] toDisable;

    public AudioClip sound;

    public MethodCallback OnItemCollected;
    private InventoryController _inventoryController;

    private GameController _gameController;
    // Use this for initialization
    void Awake() {
        CreateCollider();
        _gameController = FindObjectOfType<GameController>();
        _inventoryController = _gameController.inventoryController;
    }
    private void CreateCollider()
    {
        BoxCollider2D coll = gameObject.GetComponent<BoxCollider2D>();
        if (coll == null)
        {
            coll = gameObject.AddComponent<BoxCollider2D>();
            coll.size = mask.size;
            coll.offset = transform.InverseTransformPoint(mask.transform.position);

            mask.gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnMouseUp()
    {
        if (UIClick.IsPointerOverUIObject())
            return;
        if (requiredItem == null)
        {
            AttachToSlot2D();
            OnItemCollected.method.Invoke();
        }
            
        else if (_gameController.selectedItemIcon == requiredItem.InventoryIcon){
            _gameController.inventoryController.UseSelectedItemInSlot();
            AttachToSlot2D();
            OnItemCollected.method.Invoke();
        }
            
    }
     

    private void AttachToSlot2D()
    {
        if (!collectible)
        {
            _inventoryController.OnInventoryItemCollected(this.gameObject);

        } else
        {
            _inventoryController.OnCollectibleInventoryItemCollected(this.gameObject);
        }

        if (sound != null)
            Singleton<SoundPull>.Instance.PlaySound(sound);
    }
}
