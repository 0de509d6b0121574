/*
 * On Awake, replaces the Text's content with the Language entry for TextID. An empty ID keeps the
 * existing text, and a missing key logs an error and sets an empty string.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class LocalizedText : MonoBehaviour
{
	private Text _text;

	public string TextID = string.Empty;

	private void Awake()
	{
		Init();
		SetText();
	}

	private void Init()
	{
		_text = GetComponent<Text>();
	}
	protected virtual void SetText()
	{
		if (_text != null)
		{
			if (TextID != string.Empty)
			{
				_text.text = Language.Instance.GetTextByKey(TextID);
			}
		}
		else
		{
			Debug.LogError(
				string.Format("Can't set localized text: Text component not found in {0}",
				name));
		}
	}

	// Update is called once per frame
	void Update () {
		
	}
}
