/*
 * Holds an ordered list of buttons that other code fills and reads by index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ButtonList : MonoBehaviour
{
    public List<Button> buttons = new List<Button>();
}
