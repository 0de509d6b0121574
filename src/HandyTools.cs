/*
 * Editor helper that copies world position and local scale from each From transform to the To
 * transform at the same index; To must be at least as long as From.
 */
using UnityEngine;

public class HandyTools : MonoBehaviour
{

    public Transform[] From;
    public Transform[] To;

    void Start()
    {

    }

    void Update()
    {
    }

    public void CopyTransform()
    {
        for (int i = 0; i < From.Length; i++)
        {
            To[i].transform.position = From[i].transform.position;
            To[i].transform.localScale = From[i].transform.localScale;
        }
        print("Copied!");
    }
}
