using System;
using UnityEngine;
using Xunit;

public class TextManagerTests
{
	static IMultilanguage Boot()
	{
		TestScene.Boot();
		return Singleton<GameManager>.Instance.GetTextmanager();
	}

	[Fact]
	public void GetText_GivesTheTextOfTheIdInTheCurrentLanguage()
	{
		Assert.Equal("Select Level", Boot().GetText("selectLevel_id"));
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

	// A text wider or taller than its collider is wrapped between words at the collider's width and shrunk until it
	// fits (0.001 a try); a text that fits is kept as it is.
	[Fact]
	public void GetTextToMatchCollider_WrapsAndShrinksTheTextIntoTheCollider()
	{
		IMultilanguage texts = Boot();
		TextMesh mesh = new GameObject("Story_Text").AddComponent<TextMesh>();
		mesh.characterSize = 0.1f;
		mesh.gameObject.AddComponent<BoxCollider>().size = new Vector3(3, 0.4f, 1);

		texts.GetTextToMatchCollider("selectLevel_id", mesh);
		Assert.Equal(("Select Level", 0.1f), (mesh.text, mesh.characterSize));

		texts.GetTextToMatchCollider("storyInLevel0_id", mesh);
		Bounds text = mesh.renderer.bounds, box = mesh.collider.bounds;
		Assert.True(text.size.x <= box.size.x && text.size.y <= box.size.y, "text " + text.size + " outside " + box.size);
		Assert.Contains("\n", mesh.text);
		Assert.Equal(texts.GetText("storyInLevel0_id"), string.Join(" ", mesh.text.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries)));
		Assert.InRange(mesh.characterSize, 0.0f, 0.099f);
	}
}
