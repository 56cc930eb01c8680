using System;
using System.IO;
using UnityEngine;
using Xunit;

public class TextManagerTests
{
	static IMultilanguage Boot()
	{
		TestScene.Boot();
		return Singleton<GameManager>.Instance.GetTextmanager();
	}

	// An id missing from the table, or a language the table has no column for, is an exception naming the id.
	[Theory]
	[InlineData(SuportedLanguages.EN, "noSuchText_id", "noSuchText_id was not found in xml")]
	[InlineData(SuportedLanguages.FR, "selectLevel_id", "selectLevel_id does not have a valid translation in FR")]
	public void GetText_OfAnUnknownIdOrLanguage_Throws(SuportedLanguages language, string id, string message)
	{
		IMultilanguage texts = Boot();
		texts.SetCurrentLanguage(language);
		try
		{
			Assert.Equal(message, Assert.Throws<NullReferenceException>(() => texts.GetText(id)).Message);
		}
		finally
		{
			texts.SetCurrentLanguage(SuportedLanguages.EN);
		}
	}

	// Without a text table read (the table is shared by every TextManager), GetText asks for ReadXML.
	[Fact]
	public void GetText_WithoutATextTable_AsksForReadXML()
	{
		IMultilanguage texts = Boot();
		try
		{
			texts.ReadXML("NoSuchTable");
			Assert.Contains("try calling ReadXML() first", Assert.Throws<NullReferenceException>(() => texts.GetText("selectLevel_id")).Message);
		}
		finally
		{
			texts.ReadXML("GameTextXML");
		}
	}

	// Beyond the wrapping (TextTests): a text taller than its collider is shrunk 0.001 at a time, just until it fits.
	[Fact]
	public void GetTextToMatchCollider_ShrinksATallTextJustUntilItFits()
	{
		IMultilanguage texts = Boot();
		TextMesh mesh = new GameObject("Story_Text").AddComponent<TextMesh>();
		mesh.characterSize = 0.1f;
		Vector3 box = new Vector3(3, 0.4f, 1);
		mesh.gameObject.AddComponent<BoxCollider>().size = box;
		bool Fits() => mesh.renderer.bounds.size.x <= box.x && mesh.renderer.bounds.size.y <= box.y;

		texts.GetTextToMatchCollider("storyInLevel0_id", mesh);
		Assert.True(Fits(), mesh.renderer.bounds.size + " outside " + box);
		mesh.characterSize += 0.001f;
		Assert.False(Fits());
	}

	// Japanese and Chinese are wrapped between characters, with no space put in between them.
	[Theory]
	[InlineData(SuportedLanguages.JA)]
	[InlineData(SuportedLanguages.ZH)]
	public void GetTextToMatchCollider_WrapsJapaneseAndChineseWithoutSpaces(SuportedLanguages language)
	{
		const string story = "トラックで荷物を駐車場まで運んでください";
		IMultilanguage texts = Boot();
		string table = Path.Combine(AppContext.BaseDirectory, "Resources", "XML", "StoryTestXML.xml");
		File.WriteAllText(table, "<Languages><SavedTexts><StringItem StringID=\"story_id\" JA=\"" + story + "\" ZH=\"" + story + "\" /></SavedTexts></Languages>");
		TextMesh mesh = new GameObject("Story_Text").AddComponent<TextMesh>();
		mesh.characterSize = 0.1f;
		mesh.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.5f, 10, 1);
		try
		{
			texts.ReadXML("StoryTestXML");
			texts.SetCurrentLanguage(language);
			texts.GetTextToMatchCollider("story_id", mesh);
			Assert.Contains("\n", mesh.text);
			Assert.Equal(story, mesh.text.Replace("\n", ""));
		}
		finally
		{
			File.Delete(table);
			texts.SetCurrentLanguage(SuportedLanguages.EN);
			texts.ReadXML("GameTextXML");
		}
	}
}
