/*
 * Whenever this object is enabled, it prints its own name and switches on the assigned
 * visibleObject; disabling it leaves visibleObject unchanged.
 */
using UnityEngine;

public class VisibleInMain : MonoBehaviour
{
    public GameObject visibleObject;

    void Start()
    {
      
    }

    void Update()
    {
    }

    void OnEnable()
    {
        print(gameObject.name);
        visibleObject.SetActive(true);
    }

    void OnDisable()
    {
    }
}
