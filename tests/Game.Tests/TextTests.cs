// A LanguageComponent shows its text from the text table, fitted to its collider, and follows language changes.
using UnityEngine;
using Xunit;

public class TextTests
{
	/// <summary>
	/// The collider is 10 high, so only its width forces wrapping; two frames let the
	/// LanguageComponent start and fill the text.
	/// </summary>
	static TextMesh Label(TextIds id, float width)
	{
		GameObject label = new GameObject("Label");
		label.AddComponent<TextMesh>();
		label.AddComponent<BoxCollider>().size = new Vector3(width, 10, 1);
		label.AddComponent<LanguageComponent>().textId = id;
		StandIn.Frames(2);
		return label.GetComponent<TextMesh>();
	}

	[Fact]
	public void LabelShowsItsTextAndFollowsALanguageChange()
	{
		TestScene.Boot();
		TextMesh label = Label(TextIds.on_id, 20);
		Assert.Equal("On", label.text);

		// Changing textId alone leaves the text as it is; the language change event makes the
		// component read it again.
		label.GetComponent<LanguageComponent>().textId = TextIds.off_id;
		((TextManager)Singleton<GameManager>.Instance.GetTextmanager()).TriggerChangeLanguageEvent();
		Assert.Equal("Off", label.text);
		Assert.Empty(TestScene.Errors);
	}

	[Fact]
	public void LongTextIsWrappedInsideItsCollider()
	{
		TestScene.Boot();
		TextMesh label = Label(TextIds.youNeedUpgrade_id, 10);
		Assert.Contains("\n", label.text);
		// Wrapping only turns spaces into line breaks, so joining the words back gives the whole
		// sentence.
		Assert.Equal("You need an upgrade for this level. Play anyway?", string.Join(" ", label.text.Split(new[] { ' ', '\n' }, System.StringSplitOptions.RemoveEmptyEntries)));
		Assert.True(label.GetComponent<MeshRenderer>().bounds.size.x <= label.GetComponent<BoxCollider>().bounds.size.x);
	}

	[Fact]
	public void DestroyedLabelNoLongerListens()
	{
		TestScene.Boot();
		TextMesh label = Label(TextIds.on_id, 20);
		// Destroy takes effect at the end of a frame, so a frame passes before the event; a logged
		// error would show the label still answering it.
		Object.Destroy(label.gameObject);
		StandIn.Frame();
		((TextManager)Singleton<GameManager>.Instance.GetTextmanager()).TriggerChangeLanguageEvent();
		Assert.Empty(TestScene.Errors);
	}
}
