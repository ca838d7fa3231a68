/*
 * Shows the Russian sprite on this object's Image when the system language is Russian, and the
 * English one otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageSprite : MonoBehaviour {
    public Sprite SprireENG;
    public Sprite SpriteRUS;

    void Start () {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            gameObject.GetComponent<Image>().sprite = SpriteRUS;
        }
        else
        {
            gameObject.GetComponent<Image>().sprite = SprireENG;
        }
    }

	void Update () {
		
	}
}
