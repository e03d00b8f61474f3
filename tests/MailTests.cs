// Each bug report reaches the mail server the setting names; an unreachable server leaves the report as it was.
using System;
using System.Net;
using netDumbster.smtp;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The same report goes out twice: first to an address where the send fails, then, after a
/// relaunch, to a local SMTP server that listens on loopback on a random free port.
/// </summary>
public class MailTests : GameTest
{
	[Fact]
	public void ReportIsMailedToTheServerTheSettingNames()
	{
		using SimpleSmtpServer server = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build();
		try
		{
			// Each change to these variables is followed by Restart, so the game starts again and
			// uses the new host and port.
			Environment.SetEnvironmentVariable("GAME_MAIL_HOST", "127.0.0.1");
			Environment.SetEnvironmentVariable("GAME_MAIL_PORT", "1");
			Restart();
			Play("wait 3.5", "tap OptionsButton", "tap ReportBugButton", "type BugReportInput the vine froze", "tap SendReport");
			// The send to port 1 must fail with exactly one recorded exception. It is cleared here
			// because Dispose asserts that Engine.Exceptions is empty. The typed text must stay in
			// the field.
			Assert.Single(Engine.Exceptions);
			Engine.Exceptions.Clear();
			Assert.Equal("the vine froze", GameObject.Find("BugReportInput").GetComponent<InputField>().text);

			Environment.SetEnvironmentVariable("GAME_MAIL_PORT", server.Configuration.Port.ToString());
			Restart();
			Play("wait 3.5", "tap OptionsButton", "tap ReportBugButton", "type BugReportInput the vine froze", "tap SendReport");
			// A delivered report carries the text as the body of its first part, trimmed of line
			// ends, and the overlay is gone afterwards.
			Assert.Equal("the vine froze", server.ReceivedEmail[0].MessageParts[0].BodyData.Trim());
			Assert.Equal("Owie Owei Bug Report", server.ReceivedEmail[0].Subject);
			Assert.Null(GameObject.Find("BugReportInput"));

			Play("tap ReportBugButton", "type BugReportInput the snake bit twice", "tap SendReport");
			// Contains is used here because the server then holds two mails.
			Assert.Contains(server.ReceivedEmail, mail => mail.MessageParts[0].BodyData.Trim() == "the snake bit twice");
			Assert.Null(GameObject.Find("BugReportInput"));
		}
		finally
		{
			// Clearing the variables in finally means later tests start without this mail setting,
			// even when an assertion above fails.
			Environment.SetEnvironmentVariable("GAME_MAIL_HOST", null);
			Environment.SetEnvironmentVariable("GAME_MAIL_PORT", null);
		}
	}
}
