/*
 * This maps Application.systemLanguage to a SuportedLanguages code for eight languages by checking
 * each in turn. Every other system language falls back to EN, including languages such as PT or AR
 * that have columns in LanguageXMLColumns. The method is static, so no component instance is
 * needed to call it.
 */
using UnityEngine;

public class LanguageDetection : MonoBehaviour
{
    public static SuportedLanguages GetDeviceLanguage()
    {
        if (Application.systemLanguage == SystemLanguage.French) { return SuportedLanguages.FR; }
        if (Application.systemLanguage == SystemLanguage.Spanish) { return SuportedLanguages.ES; }
        if (Application.systemLanguage == SystemLanguage.Chinese) { return SuportedLanguages.ZH; }
        if (Application.systemLanguage == SystemLanguage.Japanese) { return SuportedLanguages.JA; }
        if (Application.systemLanguage == SystemLanguage.German) { return SuportedLanguages.DE; }
        if (Application.systemLanguage == SystemLanguage.Italian) { return SuportedLanguages.IT; }
        if (Application.systemLanguage == SystemLanguage.Russian) { return SuportedLanguages.RU; }
        if (Application.systemLanguage == SystemLanguage.Korean) { return SuportedLanguages.KO; }

        return SuportedLanguages.EN;
    }
}
