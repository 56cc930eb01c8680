/*
 * Text lookup by string id, fitted into a TextMesh's collider, with an event when the language
 * changes.
 */
using UnityEngine;

public interface IMultilanguage
{
	event ChangeLanguage onChangeLanguage;
	void SetCurrentLanguage(SuportedLanguages currentLang);
	void ReadXML(string xmlName);
	string GetText(string stringId);
	void GetTextToMatchCollider(string stringId, TextMesh mesh);
	void GetTextToMatchColliderNoXML(string plainText, TextMesh mesh);
}
