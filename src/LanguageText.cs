/*
 * Sets this object's Text to the Russian string when the system language is Russian, and to
 * English otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class LanguageText : MonoBehaviour {

    public string TextENG;
    public string TextRUS;

    void Start () {
        if (Application.systemLanguage == SystemLanguage.Russian)
        {
            gameObject.GetComponent<Text>().text = TextRUS;
        }
        else
        {
            gameObject.GetComponent<Text>().text = TextENG;
        }

    }

	void Update () {
		
	}
}
