/*
 * This waits each frame until GameManager returns a text manager, then fills this GameObject's
 * TextMesh with the text for textId. It subscribes to onChangeLanguage so the text refreshes
 * whenever the language changes, and it unsubscribes when destroyed.
 */
using System.Collections;
using UnityEngine;

public class LanguageComponent : MonoBehaviour
{
    public TextIds textId;

    private IMultilanguage textmanager;

    void Start()
    {
        StartCoroutine("InitializelanguageCmponent");
    }

    private IEnumerator InitializelanguageCmponent()
    {
        while (textmanager == null)
        {
            textmanager = Singleton<GameManager>.Instance.GetTextmanager();
            yield return null;
        }
        ChangeTextLanguage();
        // The text is set once before subscribing, so it shows correctly even if no language
        // change is ever raised.
        textmanager.onChangeLanguage += ChangeTextLanguage;
    }

    private void ChangeTextLanguage()
    {
        textmanager.GetTextToMatchCollider(textId.ToString(), this.gameObject.GetComponent<TextMesh>());
    }

    void OnDestroy()
    {
        // If the object is destroyed before a text manager was found, textmanager is null, and the
        // exception from the unsubscribe is swallowed here.
        try
        {
            textmanager.onChangeLanguage -= ChangeTextLanguage;
        }
        catch { }
    }
}
