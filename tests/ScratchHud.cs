using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

public class ScratchHud
{
	static string Aim(Vector3 to, float rise)
	{
		PlayerData George = GameManager.Instance._playerState.GetComponent<PlayerData>();
		Vector3 from = George.transform.position;
		float dy = to.y - from.y, g = 29.43f, h = Mathf.Max(dy, 0f) + rise;
		float vy = Mathf.Sqrt(2f * g * h), vx = (to.x - from.x) / (vy / g + Mathf.Sqrt(2f * (h - dy) / g));
		Vector2 v = new Vector2(vx, vy);
		Vector2 pull = -v.normalized * (v.magnitude * George.totalMass - George.flickForceThreshold - 10f) / George.jumpSpeedMultiplier;
		return string.Format(System.Globalization.CultureInfo.InvariantCulture, "drag 360 900 {0:0} {1:0}", 360 + pull.x, 900 + pull.y);
	}

	static string Eval(string what)
	{
		switch (what)
		{
			case "hud": return HUDManager.Instance.GetState().ToString();
			case "perm": return string.Join(",", PowerUpManager.Instance.PermPowerUps) + " skin " + PowerUpManager.Instance.Skin.Head + "/" + PowerUpManager.Instance.Skin.Body + " bugs " + GameManager.Instance.TotalBugs;
			case "buttons": return string.Join(",", PreGameShopHandler.Instance.ShopPowerButtons.ConvertAll(b => b.name + ":" + b.GetState()));
			case "intro": return "swing " + UnityEngine.Object.FindObjectOfType<Intro_Run_Handler>().swing.GetCurrentAnimatorStateInfo(0).IsName("Gone") + " unlock " + GameManager.Instance._playerState.GetComponent<PullAndRelease>().unlock + " enabled " + GameManager.Instance._playerState.GetComponent<PullAndRelease>().enabled + " cam " + CameraSystem.Instance.transform.position + " " + CameraSystem.Instance.GetState() + " hud " + HUDManager.Instance.GetState() + " intro at " + UnityEngine.Object.FindObjectOfType<Intro_Run_Handler>().transform.position + " t " + Time.timeSinceLevelLoad;
			case "fall": return "time " + Time.timeScale + " fixed " + Time.fixedDeltaTime + " ripd " + GameManager.Instance._playerState.RIPD + " hud " + HUDManager.Instance.GetState() + " best " + GameManager.saveData.LevelData[0].dHeight + " cur " + GameManager.saveData.Currency + " first " + GameManager.saveData.FirstPlayDay[0] + " replays " + (System.IO.Directory.Exists(Engine.PersistentDataPath + "/ReplayServer") ? System.IO.Directory.GetFiles(Engine.PersistentDataPath + "/ReplayServer", "*", System.IO.SearchOption.AllDirectories).Length : 0);
			case "temps": return string.Join(",", PowerUpManager.Instance.ActiveTemps) + " counts " + string.Join(",", PowerUpManager.Instance.TempPowerCounts) + " ts " + Time.timeScale + " spawned " + GameManager.Instance._playerState.GetComponent<PlayerData>().buggyShep.Count;
			case "level": return LevelManager.Instance.currentArt + " unlocked " + LevelManager.Instance.LevelsUnlocked + " saved " + GameManager.saveData.LevelsUnlocked + " bugs " + GameManager.Instance.TotalBugs + " sel " + LevelSelectHandler.Instance.SelectedLevel + " noads " + GameManager.saveData.NoAdPlays + " curtain " + LevelSelectHandler.Instance.transform.Find("Curtain").gameObject.activeSelf + " ad " + LevelSelectHandler.Instance.transform.Find("ShopAd").gameObject.activeSelf + " inter " + ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default);
			case "replay": return Application.loadedLevelName + " hud " + HUDManager.Instance.GetState() + " gm " + GameManager.Instance.GetState() + " cam " + CameraSystem.Instance.GetState();
			case "exc": return string.Join("\n", Engine.Exceptions);
		}
		return "?";
	}

	[Fact]
	public void Run()
	{
		Engine.Reset();
		string save = "/tmp/hudscratch/save";
		if (Directory.Exists(save)) Directory.Delete(save, true);
		Engine.PersistentDataPath = save;
		var log = new StringWriter();
		Engine.Log = log;
		var output = new StringWriter();
		var driver = new Driver(output);
		driver.Start();
		foreach (string line in File.ReadAllLines("/tmp/hudscratch/in.txt"))
		{
			output.WriteLine("> " + line);
			if (line.StartsWith("!bugs ")) GameManager.Instance.EarnBugs(int.Parse(line.Substring(6)));
			else if (line == "!friends") { GameManager.saveData.FriendSaves[0] = true; GameManager.saveData.FriendSaves[1] = true; PowerUpManager.Instance.TempPowerCounts[0] = 2; }
			else if (line.StartsWith("!eval ")) output.WriteLine(Eval(line.Substring(6)));
			else if (line.StartsWith("!aim ")) { var a = line.Split(' '); string d = Aim(new Vector3(float.Parse(a[1]), float.Parse(a[2])), float.Parse(a[3])); output.WriteLine(d); driver.Execute(d); }
			else driver.Execute(line);
		}
		File.WriteAllText("/tmp/hudscratch/out.txt", output.ToString() + "\n---- log\n" + log.ToString());
		Engine.Log = Console.Error;
	}
}
