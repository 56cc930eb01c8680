/*
 * This cycles TextManager.currentLanguage for previewing text. With autoChangeLanguage on, the
 * first Update schedules ChangeLanguage every speed seconds. With it off, Update forces the
 * language chosen in the inspector every frame.
 */
using UnityEngine;

public class LanguageChecker : MonoBehaviour
{
    public TextIds currentTextId;
    public Font font;
    public SuportedLanguages currentLanguage;
    public bool cutText;
    public float cutTextAt = 8.5f;
    private float characterSize;
    public bool autoChangeLanguage = true;
    private bool auto;
    private int languageIndex;
    public int speed = 1;

    void Start()
    {
        // A TextMesh must be on the same GameObject, or GetComponent returns null and this line
        // throws.
        characterSize = gameObject.GetComponent<TextMesh>().characterSize;
    }

    void Update()
    {
        if (autoChangeLanguage)
        {
            if (!auto)
            {
                // The auto flag makes sure only one repeating call is scheduled, and nothing in
                // this class cancels it later.
                auto = true;
                InvokeRepeating("ChangeLanguage", speed, speed);
            }
        }
        else
        {
            TextManager.currentLanguage = currentLanguage;
        }
    }

    private void ChangeLanguage()
    {
        languageIndex++;
        // The value wraps after 13, so the cycle runs through 14 enum values: 12, 13, 0, 1 and so
        // on.
        if (languageIndex > 13) { languageIndex = 0; }
        TextManager.currentLanguage = (SuportedLanguages)languageIndex;
        currentLanguage = TextManager.currentLanguage;
    }
}
