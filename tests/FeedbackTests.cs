/*
 * Builds the feedback form with Form(), an inactive panel whose fields are filled before it is
 * turned on and given one frame. The submit button follows whether the text holds anything besides
 * spaces. On submit the form posts the text, age group, gender and device to the server captured
 * by GameServer, resets the dropdowns at once and clears the text a frame later. Offline, it posts
 * nothing and raises an alert instead. Analytics is flushed before the post, so the entry checked
 * afterwards can only come from the submit.
 */
using System.Linq;
using System.Net;
using Prime31;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The feedback form.</summary>
public class FeedbackTests : GameTest
{
	GameObject panel, popup;

	Dropdown NewDropdown(string name)
	{
		// Each dropdown gets a Text child named Label, which the form writes its caption into.
		GameObject go = Make(name, panel);
		Make("Label", go).AddComponent<Text>();
		return go.AddComponent<Dropdown>();
	}

	FeedbackUIScript Form()
	{
		panel = Make("FeedbackPanel", null, false);
		FeedbackUIScript form = panel.AddComponent<FeedbackUIScript>();
		form.feedbackText = Make("FeedbackText", panel).AddComponent<InputField>();
		form.emailText = Make("EmailText", panel).AddComponent<InputField>();
		form.submitButton = Make("Submit", panel).AddComponent<Button>();
		form.age = NewDropdown("Age");
		form.gender = NewDropdown("Gender");
		form.feedbackPanel = panel;
		form.feedbackPopup = popup = Make("FeedbackPopup", panel, false);
		form.feedbackParticleEffect = Make("Particles", panel);
		panel.SetActive(true);
		Host.Frame();
		return form;
	}

	[Fact]
	public void FeedbackReachesTheServerWithAgeGroupGenderAndDevice()
	{
		FeedbackUIScript form = Form();
		Assert.Equal(new[] { "CHOOSE", "Girl", "Boy" }, form.gender.options.Select(o => o.text));
		Assert.Equal(new[] { "CHOOSE", "Below 13", "13 - 16", "17 - 20", "Above 21" }, form.age.options.Select(o => o.text));
		Assert.Equal("Age", form.age.transform.GetChild(0).GetComponent<Text>().text);
		Assert.False(form.submitButton.interactable);
		form.feedbackText.text = "   ";
		Host.Frame();
		// Text made only of spaces keeps the button disabled.
		Assert.False(form.submitButton.interactable);
		form.feedbackText.text = " Love it";
		Host.Frame();
		Assert.True(form.submitButton.interactable);

		form.age.value = form.age.options.FindIndex(o => o.text == "13 - 16");
		form.gender.value = form.gender.options.FindIndex(o => o.text == "Girl");
		FlushAnalytics();
		using (GameServer server = new GameServer(dataPath))
		{
			form.feedback();
			GameServer.Post post = Assert.Single(server.posts);
			Assert.Equal("http://feedback.example/feedback/submit?game_id=decisions_android", post.url);
			// The age label "13 - 16" is sent as 13-16 and Girl as F, and the leading space of "
			// Love it" is encoded as "+".
			Assert.Equal("game_id=decisions_android&feedback=+Love+it&age_group=13-16&gender=F&v=1.0&device=" + WebUtility.UrlEncode(SystemInfo.deviceModel), post.body);
		}
		Assert.True(popup.activeSelf);
		Assert.Equal(0, form.age.value);
		Assert.Equal(0, form.gender.value);
		Host.Frame();
		// The text is cleared only on the frame after the submit, while the dropdowns are reset at
		// once.
		Assert.Equal("", form.feedbackText.text);
		FlushAnalytics();
		Assert.Contains("Analytics: feedback submit=F", Host.Log);

		form.HideFeedBackPanel("Close");
		// Only the "Feedback" argument hides the panel and its popup; "Close" leaves them shown.
		Assert.True(panel.activeSelf);
		form.HideFeedBackPanel("Feedback");
		Assert.False(panel.activeSelf);
		Assert.False(popup.activeSelf);
	}

	[Fact]
	public void OfflineFeedbackIsNotSentAndEscapeHidesThePanel()
	{
		// The alert list is static, so it is cleared before it is counted.
		EtceteraAndroid.alerts.Clear();
		FeedbackUIScript form = Form();
		form.feedbackText.text = "Hello";
		Application.internetReachability = NetworkReachability.NotReachable;
		using (GameServer server = new GameServer(dataPath))
		{
			form.feedback();
			Host.Frame();
			Assert.Empty(server.posts);
		}
		Assert.False(popup.activeSelf);
		Assert.Equal("NO INTERNET CONNECTION", Assert.Single(EtceteraAndroid.alerts).title);
		Assert.Equal("Hello", form.feedbackText.text);

		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.False(panel.activeSelf);
		// Escape hides the panel on the next frame and clears the text that the offline attempt
		// kept.
		Assert.Equal("", form.feedbackText.text);
	}
}
