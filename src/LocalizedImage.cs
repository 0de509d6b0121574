/*
 * On Awake, looks up ImageID in the Language dictionary and loads the sprite at the resulting
 * Resources path into the Image. An empty ID leaves the sprite unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class LocalizedImage : MonoBehaviour
{
	private Image _image;

	public string ImageID = string.Empty;

	private void Awake()
	{
		Init();
		SetImage();
	}

	private void Init()
	{
		_image = GetComponent<Image>();
	}


	protected virtual void SetImage()
	{
		if (_image != null)
		{
			if (ImageID != string.Empty)
			{
				_image.sprite = Resources.Load<Sprite>(Language.Instance.GetTextByKey(ImageID));
			}
		}
		else
		{
			Debug.LogError(
				string.Format("Can't set localized image: Image component not found in {0}",
				name));
		}
	}

}
