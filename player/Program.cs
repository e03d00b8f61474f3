// The player: the host's part of the game. Loads scene 0 on the engine stand-in and turns typed lines into input.
// With --fake-mail it also runs a fake mail server on 127.0.0.1 and points the game's report mail at it.
using System;
using System.IO;
using System.Net;
using netDumbster.smtp;
using UnityEngine.StandIn;

public static class Program
{
	public static void Main(string[] args)
	{
		Engine.PersistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".george-climbs", "save");
		SimpleSmtpServer mail = null;
		if (Array.IndexOf(args, "--fake-mail") >= 0)
		{
			mail = Configuration.Configure().WithAddress(IPAddress.Loopback).WithRandomPort().Build();
			mail.MessageReceived += (sender, e) => Console.WriteLine("mail received: " + e.Message.Subject + ": " + e.Message.MessageParts[0].BodyData);
			Environment.SetEnvironmentVariable("GAME_MAIL_HOST", "127.0.0.1");
			Environment.SetEnvironmentVariable("GAME_MAIL_PORT", mail.Configuration.Port.ToString());
		}
		Driver driver = new Driver(Console.Out);
		driver.Start();
		string line;
		while ((line = Console.ReadLine()) != null && driver.Execute(line))
		{
		}
		if (mail != null)
			mail.Stop();
	}
}
