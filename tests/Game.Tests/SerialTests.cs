using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// Serial activation. The menu has it off (MenuTests checks it starts without the dialog); its SerialChecker still works.
// Nothing may pass: only wrong serials and hashes here.
public class SerialTests : IDisposable
{
	public void Dispose() { Menus.Clear(); }

	/// <summary>
	/// Each call starts the menu again and takes the SerialChecker from its MainMenu object.
	/// </summary>
	static SerialChecker Checker() { Menus.Start(); return UnityEngine.Object.FindObjectOfType<MainMenu>().GetComponent<SerialChecker>(); }

	[Fact]
	public void OnlineRegistrationEndsWithAnErrorWhenTheServerCannotBeReached()
	{
		var checker = Checker();
		var timeout = WWW.Timeout;
		// The unreachable server must fail within the 10 s loop below; the old timeout comes back
		// in finally for the other tests.
		WWW.Timeout = TimeSpan.FromSeconds(3);
		try
		{
			checker.StartCoroutine(checker.RegisterGame("1234", "5678", "ABCD", "EF12", "001122334455"));
			var clock = Stopwatch.StartNew();
			// The coroutine only advances with frames, so it is polled a frame at a time until it
			// answers or 10 s pass.
			while (checker.GetServerResponse() == SerialServerResponse.None && clock.Elapsed.TotalSeconds < 10) { Harness.Frames(1); Thread.Sleep(5); }
		}
		finally { WWW.Timeout = timeout; }
		Assert.Equal(SerialServerResponse.InternalError, checker.GetServerResponse());
		Assert.Contains(Harness.Log, l => l.StartsWith("Error while downloading Serial-Information"));
		// A failed online registration stores no serial.
		Assert.False(PlayerPrefs.HasKey(SerialChecker.PREF_SERIAL_KEY));
		Assert.False(checker.CheckSerial("001122334455"));
	}

	[Theory]
	[InlineData("0123456789abcdef0123456789abcdef01234567")]
	[InlineData(" DA39A3EE 5E6B4B0D 3255BFEF 95601890 AFD80709 ")]	// SHA1 of "", upper case with blanks
	[InlineData("")]
	public void OfflineRegistrationRefusesAWrongHash(string hash)
	{
		var checker = Checker();
		Assert.False(checker.RegisterGame("1234", "5678", "abcd", "ef12", "001122334455", hash));
		Assert.False(checker.CheckSerial("001122334455"));
		// The serial parts are stored joined even though the hash is refused: "1234" + "5678" +
		// "abcd" + "ef12" gives "12345678abcdef12".
		Assert.Equal("12345678abcdef12", PlayerPrefs.GetString(SerialChecker.PREF_SERIAL_KEY));
	}

	// The server's answer as SerialChecker reads it: code -> SerialServerResponse, hash -> string.
	[Theory]
	[InlineData("{\"code\":1,\"hash\":\"ab12\"}", SerialServerResponse.OK, "ab12")]
	[InlineData("{\"code\":\"2\",\"extra\":{\"list\":[1,-2.5e3,true,null,[]],\"o\":{}}}", SerialServerResponse.InvalidSerial, null)]
	public void TheServerAnswerIsParsed(string json, SerialServerResponse code, string hash)
	{
		Dictionary<string, object> answer = new SimpleJSONParser(json).Parse();
		// The code comes as a number or as a string; Convert.ToInt32 takes both.
		Assert.Equal(code, (SerialServerResponse)Convert.ToInt32(answer["code"]));
		Assert.Equal(hash, answer.TryGetValue("hash", out var h) ? (string)h : null);
	}

	// What SerialChecker turns into InternalError: any exception from Parse.
	[Theory]
	[InlineData("")]
	[InlineData("<html><body>502 Bad Gateway</body></html>")]
	[InlineData("{\"code\":1")]
	public void ABrokenServerAnswerThrows(string json)
	{
		Assert.ThrowsAny<Exception>(() => new SimpleJSONParser(json).Parse());
	}
}
