/*
 * One clickable dial of the BalconyLock. Each click plays its sound, shows the next sprite in
 * combinations and asks master to recheck the whole lock.
 */
using UnityEngine;

public class Code : MonoBehaviour {

    public BalconyLock master;
    public Sprite[] combinations;
    public Sprite currentSprite;
    public AudioClip sound;

    private int _number;
    private SpriteRenderer spriteRenderer;
    // Use this for initialization
    void Start () {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // The dial starts on the first combination, matching _number = 0.
        currentSprite = combinations[0];
        _number = 0;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        if (UIClick.IsPointerOverUIObject()) return;
        if (sound != null)
        {
            SoundPull.Instance.PlaySound(sound);
        }
        ChangeCode();
    }

    private void ChangeCode()
    {
        // _number cycles 0, 1, …, 6 and then wraps back to 0, so combinations needs at least seven
        // sprites.
        if (_number < 6)
        {
            _number++;
        }
        else
        {
            _number = 0;
        }
        currentSprite = combinations[_number];
        spriteRenderer.sprite = currentSprite;
        master.CheckResult();
    }
}
