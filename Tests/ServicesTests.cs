using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class ServicesTests
{
	static string Heading(Phone phone) => phone.Object("MessageAlertHeading").GetComponent<Text>().text;

	[Fact]
	public void FreeLifeVideoFailsUntilOneIsReadyThenGivesALife()
	{
		using var phone = new Phone();
		phone.Tap("FreeLife");
		phone.Wait(0.1f);
		Assert.Equal("Connection Failed!", Heading(phone));
		Assert.True(phone.Shown("MessageAlertHeading"));
		phone.Tap("OK");
		Advertisement.SetReadyForTest(true, ShowResult.Finished);
		phone.Tap("FreeLife");
		phone.Wait(0.1f);
		Assert.Equal("Free Lifes!", Heading(phone));
		Assert.Equal(1, PlayerPrefs.GetInt("remainingLives"));
		Assert.Equal(1, Monitor.availableKeys);
	}
}
