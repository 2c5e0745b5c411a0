using Manager;
using UnityEngine;

[AddComponentMenu("UI/UILocalization")]
public class UILocalization : MonoBehaviour
{
	/// <summary>
	/// Marker holding the localization key for this object's text.
	/// </summary>
	public string key;

    // Start is called before the first frame update
    void Start()
    {
    
    }

}
