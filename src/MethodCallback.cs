/*
 * Wraps a UnityEvent in a serializable class; callers invoke it through the method field.
 */
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class MethodCallback
{
    public UnityEvent method;
}
